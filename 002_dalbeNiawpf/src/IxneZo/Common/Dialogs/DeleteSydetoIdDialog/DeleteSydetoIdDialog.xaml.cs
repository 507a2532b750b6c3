/*
 * Code-behind that loads this dialog's markup-defined content and adds no behaviour of its own.
 */
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteSydetoIdDialog;

public partial class DeleteSydetoIdDialog
{
    public DeleteSydetoIdDialog()
    {
        InitializeComponent();
    }
}
