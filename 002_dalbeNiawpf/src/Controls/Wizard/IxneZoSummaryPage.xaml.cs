/*
 * Code-behind for a wizard summary user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.Controls.Wizard
{
    public partial class IxneZoSummaryPage : UserControl
    {
        public IxneZoSummaryPage()
        {
            InitializeComponent();
        }
    }
}
