/*
 * Code-behind for a XAML control that exposes a command, a text, an expanded flag and a
 * warning-icon flag as dependency properties, so a parent view can set or bind them. Each CLR
 * property only wraps GetValue and SetValue on its registered field. The constructor loads the
 * markup.
 */
using System.Windows;
using System.Windows.Input;

#pragma warning disable CA1416 // This call site is reachable on all platforms. 'UserControl' is unsupported on: 'browser'

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public partial class ExpanderButton
{
    /// <summary>
    /// Registered without metadata, so ButtonCommand reads null until a caller sets or binds it.
    /// </summary>
    public static readonly DependencyProperty ButtonCommandProperty = DependencyProperty.Register(
        nameof(ButtonCommand), typeof(ICommand), typeof(ExpanderButton));
    /// <summary>
    /// Metadata defaults to false, so IsExpanded reads false until it is set or bound.
    /// </summary>
    public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
        nameof(IsExpanded), typeof(bool), typeof(ExpanderButton), new PropertyMetadata(false));
    public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register(
        nameof(ButtonText), typeof(string), typeof(ExpanderButton));
    /// <summary>
    /// Also defaults to false, so the warning flag stays off unless a caller turns it on.
    /// </summary>
    public static readonly DependencyProperty IsWarningIconVisibleProperty = DependencyProperty.Register(
        nameof(IsWarningIconVisible), typeof(bool), typeof(ExpanderButton), new PropertyMetadata(false));

    public ICommand ButtonCommand
    {
        get => (ICommand)GetValue(ButtonCommandProperty);
        set => SetValue(ButtonCommandProperty, value);
    }
    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
    public string ButtonText
    {
        get => (string)GetValue(ButtonTextProperty);
        set => SetValue(ButtonTextProperty, value);
    }
    public bool IsWarningIconVisible
    {
        get => (bool)GetValue(IsWarningIconVisibleProperty);
        set => SetValue(IsWarningIconVisibleProperty, value);
    }

    public ExpanderButton()
    {
        // Builds the element tree from the companion XAML markup.
        InitializeComponent();
    }
}
