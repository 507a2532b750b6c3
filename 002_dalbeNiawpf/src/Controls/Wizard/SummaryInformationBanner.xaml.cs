/*
 * Code-behind for an information banner user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.Controls.Wizard
{
    public partial class SummaryInformationBanner : UserControl
    {
        public SummaryInformationBanner()
        {
            InitializeComponent();
        }
    }
}
