/*
 * Code-behind that scrolls a ScrollViewer by the raw wheel delta.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserRoles : UserControl
{
    public EditUserRoles()
    {
        InitializeComponent();
    }

    private void ScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (sender is ScrollViewer scrollViewer)
        {
            // A Delta of 120 lowers the offset by 120, scrolling up. Marking the event handled
            // stops the default scroll from also running.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
