using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises;

/// <summary>
/// A page for editing a premise type.
/// </summary>
public partial class EditPremiseTypePage : UserControl
{
    public EditPremiseTypePage()
    {
        // Loads the page's XAML; must run before any element is used.
        InitializeComponent();
    }
}
