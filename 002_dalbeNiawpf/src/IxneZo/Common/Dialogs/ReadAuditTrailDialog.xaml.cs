using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

/// <summary>
/// ReadAuditTrailDialog
/// </summary>
public partial class ReadAuditTrailDialog
{
    /// <summary>
    /// Constructor
    /// </summary>
    public ReadAuditTrailDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// ReadAuditTrailDialog_OnUnloaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ReadAuditTrailDialog_OnUnloaded(object sender, RoutedEventArgs e)
    {
        // The pattern match skips a null or differently typed DataContext. Unloaded can fire more
        // than once, so Dispose may run repeatedly.
        if (DataContext is ReadAuditTrailDialogViewModel viewModel) viewModel.Dispose();
    }
}
