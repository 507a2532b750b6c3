/*
 * Contract for resolving a WPF Window instance from its type parameter.
 */
using System.Windows;

namespace dalbeNia.wpf.Common;

public interface IWindowLocator
{
    #region Methods

    T ResolveWindow<T>() where T : Window;

    #endregion
}
