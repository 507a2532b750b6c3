/*
 * Code-behind for a top bar that opens a button's context menu under that button and manages a
 * user popup. On each popup opening, focus moves to the close button and sizing is reset, then the
 * three menu items are stretched to the border's measured width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace dalbeNia.wpf.IxneZo.TopBar;

public partial class TopBar : UserControl
{
    public TopBar()
    {
        InitializeComponent();
    }

    private void ClosePopupButton_OnClick(object sender, RoutedEventArgs e)
    {
        UserPopup.IsOpen = false;
    }

    private void ContextMenuButton_Click(object sender, RoutedEventArgs e)
    {
        // Senders that are not buttons with a context menu are ignored.
        if (sender is not Button { ContextMenu: { } contextMenu } button)
        {
            return;
        }

        contextMenu.PlacementTarget = button;
        contextMenu.IsOpen = true;
        e.Handled = true;
    }

    private void UserPopup_OnOpened(object? sender, EventArgs e)
    {
        ClosePopupButton.Focus();
        ResetPopupSizing();
    }

    private void ResetPopupSizing()
    {
        // NaN restores automatic sizing so the popup measures its content again.
        UserPopup.Width = double.NaN;
        UserPopup.Height = double.NaN;
        // Clearing widths from the last opening keeps them from inflating the new measurement.
        DeleteMenuItem.ClearValue(FrameworkElement.WidthProperty);
        LogoutMenuItem.ClearValue(FrameworkElement.WidthProperty);
        LanguageMenuItem.ClearValue(FrameworkElement.WidthProperty);
        UserPopup.UpdateLayout();

        SetMenuItemWidths();
    }

    private void SetMenuItemWidths()
    {
        // Delay width assignment so the popup has measured its actual bounds first.
        Dispatcher.BeginInvoke(() =>
        {
            // Zero width means layout has not run yet, so the items stay auto-sized.
            if (PopupBorder.ActualWidth == 0)
            {
                return;
            }
            DeleteMenuItem.Width = PopupBorder.ActualWidth;
            LogoutMenuItem.Width = PopupBorder.ActualWidth;
            LanguageMenuItem.Width = PopupBorder.ActualWidth;
        }, DispatcherPriority.Loaded);
    }
}
