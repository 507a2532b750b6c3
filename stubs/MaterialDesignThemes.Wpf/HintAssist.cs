// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository (002 TextBlockHelper, EditPremiseDialog): the hint and helper text attached to a
// field.
using System.Windows;

namespace MaterialDesignThemes.Wpf;

public static class HintAssist
{
    public static readonly DependencyProperty HintProperty =
        DependencyProperty.RegisterAttached("Hint", typeof(object), typeof(HintAssist));

    public static readonly DependencyProperty HelperTextProperty =
        DependencyProperty.RegisterAttached("HelperText", typeof(string), typeof(HintAssist));

    public static object? GetHint(DependencyObject element) => element.GetValue(HintProperty);

    public static void SetHint(DependencyObject element, object? value) => element.SetValue(HintProperty, value);

    public static string? GetHelperText(DependencyObject element) => (string?)element.GetValue(HelperTextProperty);

    public static void SetHelperText(DependencyObject element, string? value) => element.SetValue(HelperTextProperty, value);
}
