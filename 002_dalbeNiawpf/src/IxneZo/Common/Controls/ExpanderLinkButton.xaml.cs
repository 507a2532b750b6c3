/*
 * Code-behind for a XAML expander control exposing a command, a text and an expanded flag as
 * dependency properties. CLR properties wrap them, and the constructor loads the markup.
 */
using System.Windows;
using System.Windows.Input;

#pragma warning disable CA1416 // This call site is reachable on all platforms. 'UserControl' is unsupported on: 'browser'

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public partial class ExpanderLinkButton
{
    public static readonly DependencyProperty ButtonCommandProperty = DependencyProperty.Register(
        nameof(ButtonCommand), typeof(ICommand), typeof(ExpanderLinkButton));
    public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
        nameof(IsExpanded), typeof(bool), typeof(ExpanderLinkButton), new PropertyMetadata(false));
    public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register(
        nameof(ButtonText), typeof(string), typeof(ExpanderLinkButton));

    /// <summary>
    /// The wrapper is declared as object?, but the property is registered as ICommand. The property
    /// system rejects any value that is not an ICommand or null, so such an assignment throws at
    /// run time.
    /// </summary>
    public object? ButtonCommand
    {
        get => GetValue(ButtonCommandProperty);
        set => SetValue(ButtonCommandProperty, value);
    }
    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
    /// <summary>
    /// Likewise declared as object? over a string registration, so only a string or null may be
    /// assigned.
    /// </summary>
    public object? ButtonText
    {
        get => GetValue(ButtonTextProperty);
        set => SetValue(ButtonTextProperty, value);
    }

    public ExpanderLinkButton()
    {
        InitializeComponent();
    }
}
