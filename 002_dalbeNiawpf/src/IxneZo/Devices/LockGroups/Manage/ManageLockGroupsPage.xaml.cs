/*
 * WPF user control code-behind whose constructor loads the page's XAML-defined visuals.
 */
using System.Windows;
using System.Windows.Controls;
using Autofac;
using dalbeNia.wpf.Controls.Wizard.ListControl;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage;

/// <summary>
/// Interaction logic for ManageLockGroupsPage.xaml
/// </summary>
internal partial class ManageLockGroupsPage : UserControl
{
	public ManageLockGroupsPage()
	{
		// Named XAML elements stay null until this call builds them.
		InitializeComponent();
	}
}
