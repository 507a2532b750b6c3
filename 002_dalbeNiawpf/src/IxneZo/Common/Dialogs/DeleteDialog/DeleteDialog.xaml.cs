/*
 * Code-behind for the delete dialog control, whose constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteDialog;

internal partial class DeleteDialog : UserControl
{
    public DeleteDialog()
    {
        InitializeComponent();
    }
}
