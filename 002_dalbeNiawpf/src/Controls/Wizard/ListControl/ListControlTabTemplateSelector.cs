/*
 * Chooses the tab template for each list page: pinned pages get PinnedTemplate, and every other
 * page gets DynamicTemplate.
 */
namespace dalbeNia.wpf.Controls.Wizard.ListControl
{
    public class ListControlTabTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        private System.Windows.DataTemplate _dynamicTemplate;
        public System.Windows.DataTemplate DynamicTemplate { get => _dynamicTemplate; set => _dynamicTemplate = value; }

        private System.Windows.DataTemplate _pinnedTemplate;
        public System.Windows.DataTemplate PinnedTemplate { get => _pinnedTemplate; set => _pinnedTemplate = value; }

        public override System.Windows.DataTemplate SelectTemplate(object item,
            System.Windows.DependencyObject container)
        {
            IListControlPage dataContext = null;

            // The item is only examined when the container is a FrameworkElement; otherwise
            // dataContext stays null.
            if (container is System.Windows.FrameworkElement)
                dataContext = item as IListControlPage;

            // Non-page items, and items in other containers, get no template from this selector.
            if (dataContext == null)
                return null;

            if (dataContext.IsPinnedPage)
            {
                return this.PinnedTemplate;
            }

            return this.DynamicTemplate;
        }
    }
}
