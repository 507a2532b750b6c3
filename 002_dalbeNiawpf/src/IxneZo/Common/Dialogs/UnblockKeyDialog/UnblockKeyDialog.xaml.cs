/*
 * Internal WPF user control code-behind; constructing it only builds the visual tree declared in
 * XAML.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.UnblockKeyDialog;

/// <summary>
/// UnblockKeyDialog
/// </summary>
internal partial class UnblockKeyDialog : UserControl
{
    public UnblockKeyDialog()
    {
        InitializeComponent();
    }
}
