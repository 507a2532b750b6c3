/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-declared layout.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.ResetUserMfaDialog;

/// <summary>
/// ResetUserMfaDialog
/// </summary>
public partial class ResetUserMfaDialog : UserControl
{
    public ResetUserMfaDialog()
    {
        InitializeComponent();
    }
}
