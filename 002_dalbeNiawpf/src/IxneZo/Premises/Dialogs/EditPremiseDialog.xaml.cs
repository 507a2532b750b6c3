using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises.Dialogs;

/// <summary>
/// Interaction logic for EditPremiseDialog.xaml
/// </summary>
public partial class EditPremiseDialog : UserControl
{
    public EditPremiseDialog()
    {
        // The XAML sets only a design-time DataContext; the caller supplies the real one.
        InitializeComponent();
    }
}
