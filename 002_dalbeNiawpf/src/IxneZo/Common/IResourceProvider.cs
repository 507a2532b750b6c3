/*
 * Contract for looking up a SolidColorBrush by its resource key string.
 */
using System.Windows.Media;

namespace dalbeNia.wpf.IxneZo.Common;

public interface IResourceProvider
{
    #region Methods

    SolidColorBrush GetBrush(string resourceKey);

    #endregion
}
