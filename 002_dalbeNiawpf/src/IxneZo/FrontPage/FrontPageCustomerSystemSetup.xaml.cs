/*
 * Code-behind for another user control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.FrontPage;

public partial class FrontPageCustomerSystemSetup : UserControl
{
    public FrontPageCustomerSystemSetup()
    {
        InitializeComponent();
    }
}
