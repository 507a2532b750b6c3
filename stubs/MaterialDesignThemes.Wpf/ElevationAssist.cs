// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its caller in this
// repository (002 AuditTrailsPage): the elevation attached to an element.
using System.Windows;

namespace MaterialDesignThemes.Wpf;

public static class ElevationAssist
{
    public static readonly DependencyProperty ElevationProperty =
        DependencyProperty.RegisterAttached("Elevation", typeof(Elevation), typeof(ElevationAssist));

    public static Elevation GetElevation(DependencyObject element) => (Elevation)element.GetValue(ElevationProperty);

    public static void SetElevation(DependencyObject element, Elevation value) => element.SetValue(ElevationProperty, value);
}

/// <summary>Dp0, the default, is no elevation.</summary>
public enum Elevation
{
    Dp0,
    Dp4,
}
