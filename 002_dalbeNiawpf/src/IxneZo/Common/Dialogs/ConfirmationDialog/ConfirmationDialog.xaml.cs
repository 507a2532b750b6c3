/*
 * Code-behind for a confirmation dialog control; the constructor only loads its XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.ConfirmationDialog;

internal partial class ConfirmationDialog : UserControl
{
    public ConfirmationDialog()
    {
        InitializeComponent();
    }
}
