/*
 * Contract for running a synchronous or asynchronous action through a given WPF Dispatcher; the
 * asynchronous form returns a Task to await.
 */
using System.Windows.Threading;

namespace dalbeNia.wpf.Common;

public interface IDispatcherHelper
{
    #region Methods

    void InvokeIfRequired(Dispatcher dispatcher, Action action);

    Task InvokeIfRequiredAsync(Dispatcher dispatcher, Func<Task> action);

    #endregion
}
