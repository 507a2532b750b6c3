// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its caller in this
// repository (002 AuditTrailsPage): the corner radius attached to a button.
using System.Windows;

namespace MaterialDesignThemes.Wpf;

public static class ButtonAssist
{
    public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(ButtonAssist));

    public static CornerRadius GetCornerRadius(DependencyObject element) => (CornerRadius)element.GetValue(CornerRadiusProperty);

    public static void SetCornerRadius(DependencyObject element, CornerRadius value) => element.SetValue(CornerRadiusProperty, value);
}
