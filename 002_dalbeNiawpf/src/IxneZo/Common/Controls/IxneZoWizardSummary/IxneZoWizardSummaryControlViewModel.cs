/*
 * View model for the wizard summary control, exposing the observable list of summary items and
 * notifying bindings when the list is replaced.
 */
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;

public class IxneZoWizardSummaryControlViewModel : dalbeNia.wpf.Common.ObservableValidatorBase, IIxneZoWizardSummaryControlViewModel
{
    private ObservableCollection<JaldaTra.Application.Common.Wizards.IWizardSummaryItem> _items = new();
    public ObservableCollection<JaldaTra.Application.Common.Wizards.IWizardSummaryItem> Items
    {
        get => _items;
        set
        {
            // Reassigning the same collection instance raises no change notification.
            if (Equals(value, _items)) return;
            _items = value;
            OnPropertyChanged(nameof(Items));
        }
    }
}
