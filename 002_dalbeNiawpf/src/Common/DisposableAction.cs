using System;

namespace dalbeNia.wpf.Common
{
    /// <summary>
    /// A helper class for calling a delegate at dispose.
    /// </summary>
    /// <remarks>
    /// As the Dispose method should be idempotent we can use an action here without having to
    /// check whether or not the action has already been called.
    /// </remarks>
    public sealed class DisposableAction : IDisposable
    {
        /// <summary>
        /// Runs on every Dispose call with no guard, so a delegate that must only take effect once
        /// has to be repeat-safe itself.
        /// </summary>
        private readonly Action _action;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisposableAction"/> class.
        /// </summary>
        /// <param name="action">Delegate to invoke on dispose.</param>
        public DisposableAction(Action action)
        {
            _action = action;
        }

        /// <inheritdoc/>
        public void Dispose() => _action();
    }
}
