/*
 * Contract that loads data asynchronously for an optional Guid, then exposes all items, the
 * selected items and a separate count of selections.
 */
namespace dalbeNia.wpf.Common;

public interface ISelectorFillStrategy<T>
{
    #region Properties

    IEnumerable<T> AllItems { get; }
    int OutsideUserZoneSelectedCount { get; }
    IEnumerable<T> SelectedItems { get; }

    #endregion

    #region Methods

    Task LoadDataAsync(Guid? realEstateId);

    #endregion
}
