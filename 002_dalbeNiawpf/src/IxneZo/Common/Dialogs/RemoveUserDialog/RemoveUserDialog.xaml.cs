using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RemoveUserDialog;

/// <summary>
/// Interaction logic for RemoveUserDialog.xaml
/// </summary>
public partial class RemoveUserDialog : UserControl
{
    public RemoveUserDialog()
    {
        // Loads the XAML; CancelButton and RemoveUserButton are null until this runs.
        InitializeComponent();
    }
}
