/*
 * Contract for opening a URL in a new window; the URL parameter is nullable.
 */
namespace dalbeNia.wpf.Common;

public interface IWebHelperWrapper
{
    #region Methods

    void OpenUrlInNewWindow(string? url);

    #endregion
}
