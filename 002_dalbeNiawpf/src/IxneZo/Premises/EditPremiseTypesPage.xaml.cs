/*
 * Code-behind for the premise types editing page; only loads its XAML.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class EditPremiseTypesPage : UserControl
{
    public EditPremiseTypesPage()
    {
        InitializeComponent();
    }
}
