using System;
using System.Windows.Threading;

namespace dalbeNia.wpf.Common
{
    public class DispatcherHelper : IDispatcherHelper
    {
        /// <inheritdoc/>
        public void InvokeIfRequired(Dispatcher dispatcher, Action action)
        {
            // InvokeIfRequired: CheckAccess is false when the caller is off the dispatcher's
            // thread; Invoke then blocks until the action has run there.
            if (dispatcher == null)
            {
                throw new ArgumentNullException(nameof(dispatcher));
            }

            if (!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(action);
            }
            else
            {
                action.Invoke();
            }
        }

        /// <inheritdoc/>
        public async Task InvokeIfRequiredAsync(Dispatcher dispatcher, Func<Task> action)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException(nameof(dispatcher));
            }

            // InvokeAsync returns the action's Task wrapped in a DispatcherOperation, so the first
            // await gets that Task and the second waits for it to finish.
            if (!dispatcher.CheckAccess())
            {
                // This is done to invoke on UI-thread if we called this method from another thread
                await await dispatcher.InvokeAsync(action);
            }
            else
            {
                // We are calling on the UI-thread, so just invoke and await
                await action();
            }
        }
    }
}
