/*
 * Code-behind that opens a button's own context menu on click and, when a menu opens, passes the
 * PageId of the menu's page data to the control's view model.
 */
namespace dalbeNia.wpf.Controls.Wizard.ListControl
{
    /// <summary>
    /// Interaction logic for ListControl.xaml
    /// </summary>
    public partial class ListControl : System.Windows.Controls.UserControl
    {
        public ListControl()
        {
            this.InitializeComponent();
        }

        private void ContextMenuButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!(sender is System.Windows.Controls.Button senderButton) || senderButton.ContextMenu == null)
                return;

            // Anchors the menu to the clicked button before opening, so it is placed relative to
            // that button.
            senderButton.ContextMenu.PlacementTarget = senderButton;
            senderButton.ContextMenu.IsOpen = true;
            // Marks the click handled so it does not bubble further to parent elements.
            e.Handled = true;
        }

        private void ContextMenu_OnOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Workaround for passing going from UI to ViewModel

            if (!(base.DataContext is IContextMenu contextMenuResolver))
                return;

            if (!(sender is System.Windows.FrameworkElement frameworkElement))
                return;

            // Nothing is forwarded unless the opened menu's own data context is a page.
            var dataContext = frameworkElement.DataContext as IListControlPage;

            if (dataContext == null)
                return;

            contextMenuResolver.InvokeContextMenuOpened(dataContext.PageId);
        }
    }
}
