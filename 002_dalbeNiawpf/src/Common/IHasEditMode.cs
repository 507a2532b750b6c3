/*
 * Contract for a settable edit mode flag whose changes are announced through EditModeChanged, plus
 * a check for pending changes and asynchronous save and cancel.
 */
namespace dalbeNia.wpf.Common;

public interface IHasEditMode
{
    #region Properties

    bool IsInEditMode { get; set; }

    #endregion

    #region Events

    event EventHandler<EditModeChangedEventArgs> EditModeChanged;

    #endregion

    #region Methods

    Task CancelChanges();
    bool HasChanges();
    Task SaveChanges();

    #endregion
}
