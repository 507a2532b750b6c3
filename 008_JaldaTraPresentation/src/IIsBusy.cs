namespace JaldaTra.Presentation
{
    /// <summary>
    ///  An interface for operations which may result in a busy user interface.
    /// </summary>
    public interface IIsBusy
    {
        /// <summary>
        /// Indicates whether there is an operation pending.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// First call back method determining the start of an async operation managed by the <see cref="AsyncOperationManager" />.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the operation has just started with this call and not completed before it ever completed.
        /// Otherwise <c>false</c>.
        /// </returns>
        bool StartOperation();

        /// <summary>
        /// Second call back method determining the completion of an async operation managed by the <see cref="AsyncOperationManager" />.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if all operations managed by this <see cref="AsyncOperationManager" /> instance have been complete.
        /// Otherwise <see langword="false" />, which means that there are pending operations.
        /// </returns>
        bool OperationCompleted();
    }
}
