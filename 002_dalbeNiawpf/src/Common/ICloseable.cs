/*
 * Contract for closing something while handing it a boolean result.
 */
namespace dalbeNia.wpf.Common;

public interface ICloseable
{
    #region Methods

    void Close(bool result);

    #endregion
}
