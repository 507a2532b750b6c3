using System.Windows.Controls;


namespace dalbeNia.wpf.IxneZo.OnlineDevices;

/// <summary>
/// Interaction logic for DeviceSetupView.xaml
/// </summary>
public partial class DeviceSetupView : UserControl
{
	/// <summary>
	/// Initializes a new instance of <see cref="DeviceSetupView"/>.
	/// </summary>
	public DeviceSetupView()
	{
		// Loads the XAML and creates the UpArrow and DownArrow fields.
		InitializeComponent();
	}
}
