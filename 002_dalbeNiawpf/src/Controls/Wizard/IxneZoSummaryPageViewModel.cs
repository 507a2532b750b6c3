/*
 * Base view model for a wizard's last review page. It starts disabled, takes the summary title and
 * review prompt, and relabels the Next button as Confirm. Initialize adds nothing beyond the base
 * page's initialization.
 */
using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
namespace dalbeNia.wpf.Controls.Wizard;

public partial class IxneZoSummaryPageViewModel : IxneZoWizardPageBase {

    [ObservableProperty]
    private string _pageInfoText;

    [ObservableProperty]
    private IxneZoWizardSummaryControlViewModel _summaryContent;

    public IxneZoSummaryPageViewModel() {
        IsEnabled = false;
        PageTitle = CommonStrings.Summary;
        PageInfoText = CommonStrings.ReviewChanges;
        PageSettings.NextButtonText = CommonStrings.Confirm;
    }

    public override async Task Initialize() {
        await base.Initialize();
    }
}
