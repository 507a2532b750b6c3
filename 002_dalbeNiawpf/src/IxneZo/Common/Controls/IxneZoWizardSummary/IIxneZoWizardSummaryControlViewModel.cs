using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;

/// <summary>
/// The summary control's view model: the tree of summary items it shows.
/// </summary>
public interface IIxneZoWizardSummaryControlViewModel
{
    ObservableCollection<JaldaTra.Application.Common.Wizards.IWizardSummaryItem> Items { get; set; }
}
