// ManageAdministratorRolesTabPages/BasicInformation.xaml.cs
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage.ManageAdministratorRolesTabPages
{
    public partial class BasicInformation : UserControl
    {
        public BasicInformation()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Scrolls by the raw wheel delta, so one upward notch of 120 lowers the vertical offset by
        /// 120 units.
        /// </summary>
        private void ScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (sender is ScrollViewer viewer)
            {
                viewer.ScrollToVerticalOffset(viewer.VerticalOffset - e.Delta);
                // Marking the preview event handled stops the built-in wheel scrolling from also
                // running.
                e.Handled = true;
            }
        }
    }
}
