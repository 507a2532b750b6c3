/*
 * Code-behind for a XAML expander control without text that exposes an expand command and an
 * expanded flag as dependency properties. Both are wrapped by CLR properties over GetValue and
 * SetValue, and the constructor loads the markup.
 */
using System.Windows;
using CommunityToolkit.Mvvm.Input;

#pragma warning disable CA1416 // This call site is reachable on all platforms. 'UserControl' is unsupported on: 'browser'

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public partial class ExpanderButtonWithoutText
{
    /// <summary>
    /// Typed as the toolkit's sealed RelayCommand rather than ICommand, so only a RelayCommand
    /// instance or null can be assigned. The default is null.
    /// </summary>
    public static readonly DependencyProperty ExpandCommandProperty = DependencyProperty.Register(
        nameof(ExpandCommand), typeof(RelayCommand), typeof(ExpanderButtonWithoutText), new PropertyMetadata(default(RelayCommand)));
    public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
        nameof(IsExpanded), typeof(bool), typeof(ExpanderButtonWithoutText), new PropertyMetadata(false));

    public RelayCommand ExpandCommand
    {
        get => (RelayCommand)GetValue(ExpandCommandProperty);
        set => SetValue(ExpandCommandProperty, value);
    }
    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    public ExpanderButtonWithoutText()
    {
        InitializeComponent();
    }
}
