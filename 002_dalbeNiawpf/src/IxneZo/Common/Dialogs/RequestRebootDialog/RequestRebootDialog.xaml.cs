/*
 * WPF user control code-behind whose constructor only builds its content from XAML markup.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestRebootDialog;

internal partial class RequestRebootDialog : UserControl
{
    public RequestRebootDialog()
    {
        InitializeComponent();
    }
}
