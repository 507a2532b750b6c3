using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises;

/// <summary>
/// Interaction logic for PremiseTypeTemplatePage.xaml
/// </summary>
public partial class PremiseTypeTemplatePage : UserControl
{
    public PremiseTypeTemplatePage()
    {
        // Builds the bound title, subtitle and six grouped radio buttons from the XAML.
        InitializeComponent();
    }
}
