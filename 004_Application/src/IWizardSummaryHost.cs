/*
 * Holds the observable collection of wizard summary items for a view.
 */
using System.Collections.ObjectModel;
using JaldaTra.Application.Common.Wizards;

public interface IWizardSummaryHost
{
    ObservableCollection<IWizardSummaryItem> Items { get; set; }
}
