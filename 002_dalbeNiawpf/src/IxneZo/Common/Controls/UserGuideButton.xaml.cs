/*
 * Wraps a user-guide button as a user control whose single dependency property,
 * OpenUserGuideCommand, lets the host supply the action, null until set. It is typed as the
 * concrete RelayCommand class, so other ICommand implementations cannot be assigned.
 */
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

internal partial class UserGuideButton : UserControl
{
    public static readonly DependencyProperty OpenUserGuideCommandProperty =
        DependencyProperty.Register(nameof(OpenUserGuideCommand), typeof(RelayCommand),
            typeof(UserGuideButton), new PropertyMetadata(null));

    public UserGuideButton()
    {
        InitializeComponent();
    }

    public RelayCommand OpenUserGuideCommand
    {
        get => (RelayCommand)GetValue(OpenUserGuideCommandProperty);
        set => SetValue(OpenUserGuideCommandProperty, value);
    }
}
