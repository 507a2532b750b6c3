/*
 * Code-behind for a user control that exposes Value, Limit, Minimum and Maximum as double
 * dependency properties, so they can be set by binding, style or animation; beyond loading its
 * markup it holds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

/// <summary>
/// Interaction logic for ProgressBarWithLimit.xaml.
/// </summary>
internal partial class ProgressBarWithLimit : UserControl
{
    /// <summary>
    /// Like the other three, defaults to 0.0 and has no change callback or coercion, so the order
    /// of Minimum, Value, Limit and Maximum is not kept here.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(nameof(Value), typeof(double), typeof(ProgressBarWithLimit), new PropertyMetadata(0.0));

    public static readonly DependencyProperty LimitProperty =
        DependencyProperty.Register(nameof(Limit), typeof(double), typeof(ProgressBarWithLimit), new PropertyMetadata(0.0));

    public static readonly DependencyProperty MinimumProperty =
        DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(ProgressBarWithLimit), new PropertyMetadata(0.0));

    public static readonly DependencyProperty MaximumProperty =
        DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(ProgressBarWithLimit), new PropertyMetadata(0.0));

    public ProgressBarWithLimit()
    {
        // Loads the control's markup; named elements exist only after this call.
        InitializeComponent();
    }

    public double Value
    {
        get => (double)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public double Limit
    {
        get => (double)GetValue(LimitProperty);
        set => SetValue(LimitProperty, value);
    }

    public double Minimum
    {
        get => (double)GetValue(MinimumProperty);
        set => SetValue(MinimumProperty, value);
    }

    public double Maximum
    {
        get => (double)GetValue(MaximumProperty);
        set => SetValue(MaximumProperty, value);
    }
}
