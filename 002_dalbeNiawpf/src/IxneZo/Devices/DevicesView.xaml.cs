using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices
{
    /// <summary>
    /// Interaction logic for DevicesView.xaml
    /// </summary>
    public partial class DevicesPageView : UserControl
    {
        public DevicesPageView()
        {
            // Builds the control tree declared in the XAML; the view holds no other logic.
            InitializeComponent();
        }
    }
}
