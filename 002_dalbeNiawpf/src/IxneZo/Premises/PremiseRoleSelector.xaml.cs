/*
 * Code-behind for the premise role selector control; only loads its XAML.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class PremiseRoleSelector : UserControl
{
    public PremiseRoleSelector()
    {
        InitializeComponent();
    }
}
