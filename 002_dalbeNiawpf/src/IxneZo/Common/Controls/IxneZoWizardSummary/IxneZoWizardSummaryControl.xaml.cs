/*
 * Code-behind for the wizard summary control, which loads its XAML layout.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;

public partial class IxneZoWizardSummaryControl : UserControl
{
    public IxneZoWizardSummaryControl()
    {
        InitializeComponent();
    }
}
