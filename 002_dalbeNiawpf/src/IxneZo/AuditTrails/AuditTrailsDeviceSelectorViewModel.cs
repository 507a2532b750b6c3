/*
 * Searches eligible devices for audit-trail selection, validating the query text, mapping each
 * result into an item view model with a relay tag for active devices, and keeping the status text,
 * progress bar and a naturally sorted view in step with each search.
 */
using System.Windows.Data;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.EditableMultiItemSelector;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Domain.Common.Validation;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public class AuditTrailsDeviceSelectorViewModel : EditableMultiItemSelectorViewModelBase<AuditTrailDeviceItemViewModel, EligibleDevice>
{
    public AuditTrailsDeviceSelectorViewModel(IPageReader<List<EligibleDevice>> searchProvider, int maxSearchResults)
        : base(searchProvider, maxSearchResults)
    {
    }

    protected override async Task SearchItems(string searchText)
    {
        // Only repeats of an already completed search are skipped, so a reset of InitialSearchDone
        // forces the next query to run.
        if (searchText == PreviousSearchText && InitialSearchDone)
        {
            return;
        }

        // Empty text bypasses the pattern check and is still sent to the provider.
        if (!string.IsNullOrEmpty(searchText) && !RegexValidation.IsValidTextPattern(searchText))
        {
            AvailableItems.Clear();
            // Clearing the remembered query means the same text, once valid, is searched again
            // rather than skipped by the guard above.
            PreviousSearchText = null;
            InitialSearchDone = false;
            StatusText = CommonStrings.FieldContainsInvalidCharacters;
            IsStatusVisible = true;
            IsProgressBarVisible = false;
            IsStatusTextVisible = true;
            return;
        }

        PreviousSearchText = searchText;
        InitialSearchDone = true;

        StatusText = CommonStrings.Searching;
        IsProgressBarVisible = true;
        IsStatusVisible = true;
        IsStatusTextVisible = true;

        // Without a provider the existing AvailableItems stay in place and only the status is
        // updated.
        if (SearchProvider != null)
        {
            List<EligibleDevice> items = await SearchProvider.ReadPageFiltered(
                searchText,
                MaxSearchResults,
                true,
                ["ViewAuditTrails", "ViewAllAuditTrails"]);

            AvailableItems = items.Select(result =>
                new AuditTrailDeviceItemViewModel(
                    result.LockId,
                    result.DisplayName,
                    result.Description,
                    result.Label,
                    result.IsActive
                        ? [AuditTrailsStrings.AuditTrailNameRelayTag]
                        : [])).ToObservableCollection();

            // AvailableItems is replaced on every search, so the default view must be fetched
            // again.
            AvailableItemsCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(AvailableItems);

            if (AvailableItemsCollectionView is ListCollectionView view)
            {
                // Natural, case-insensitive ordering by name places "Door 2" before "Door 10".
                view.CustomSort = Comparer<AuditTrailDeviceItemViewModel>.Create((x, y) => new NaturalStringComparer(System.Globalization.CultureInfo.CurrentCulture, ignoreCase: true).Compare(x.Name, y.Name));
            }
        }

        // The status stays visible only when there are no results, showing the no-results text.
        if (AvailableItems.Any())
        {
            IsStatusVisible = false;
        }
        else
        {
            StatusText = CommonStrings.NoResults;
        }

        IsProgressBarVisible = false;
    }
}
