// Code-behind of the navigation bar written for this build (see NavigationBar.xaml); JaldaTraView sets its DataContext.
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.NavigationBar;

public partial class NavigationBar : UserControl
{
	public NavigationBar()
	{
		InitializeComponent();
	}
}
