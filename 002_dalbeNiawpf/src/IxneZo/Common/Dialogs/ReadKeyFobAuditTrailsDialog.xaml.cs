/*
 * WPF user-control code-behind that builds its XAML content, and whose handler disposes the view
 * model found in DataContext.
 */
using dalbeNia.wpf.IxneZo.Common.Dialogs;

using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

public partial class ReadKeyFobAuditTrailsDialog : UserControl
{
	public ReadKeyFobAuditTrailsDialog()
	{
		InitializeComponent();
	}

	private void ReadKeyFobAuditTrailsDialog_OnUnloaded(object sender, RoutedEventArgs e)
	{
		// Disposal is skipped when DataContext is null or of another type.
		if (base.DataContext is ReadKeyFobAuditTrailsDialogViewModel readKeyFobAuditTrailsDialogViewModel)
		{
			readKeyFobAuditTrailsDialogViewModel.Dispose();
		}
	}
}
