using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

/// <summary>
/// Interaction logic for PrivatePremisesEditor.xaml
/// </summary>
public partial class PrivatePremisesEditor : UserControl
{
    public PrivatePremisesEditor()
    {
        // Loads the XAML layout; named elements stay null until this runs.
        InitializeComponent();
    }
}
