/*
 * Contract for closing all views, fetching views by type, and returning the object that parents
 * them.
 */
namespace dalbeNia.wpf.Common;

public interface IChildViewManager
{
    #region Methods

    void CloseAll();

    IEnumerable<T> GetAllViews<T>();

    T GetView<T>();

    object GetViewParent();

    #endregion
}
