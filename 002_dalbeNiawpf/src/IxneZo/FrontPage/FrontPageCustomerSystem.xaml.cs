/*
 * Code-behind for a user control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.FrontPage;

public partial class FrontPageCustomerSystem : UserControl
{
    public FrontPageCustomerSystem()
    {
        InitializeComponent();
    }
}
