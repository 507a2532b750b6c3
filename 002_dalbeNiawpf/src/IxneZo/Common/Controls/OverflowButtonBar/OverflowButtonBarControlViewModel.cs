/*
 * View models for a button bar, where each item holds a button's label, name, command, and enabled
 * and visible state.
 */
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;

namespace dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;

public partial class OverflowButtonBarItemViewModel : ObservableObject
{
    [ObservableProperty]
    private Visibility _visibility;

    [ObservableProperty]
    private string _name;

    [ObservableProperty]
    private string _content;

    [ObservableProperty]
    private ICommand _command;

    [ObservableProperty]
    private bool _isEnabled = true;

    [ObservableProperty]
    private bool _isVisible = true;

    /// <summary>
    /// Runs from the generated IsVisible setter, so a false value collapses the button and frees
    /// its layout space.
    /// </summary>
    partial void OnIsVisibleChanged(bool value)
    {
        Visibility = value ? Visibility.Visible : Visibility.Collapsed;
    }
}

public partial class OverflowButtonBarControlViewModel : ObservableObject
{
}
