using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal partial class CacheEvents : IClientEvents
{
    public void OnKeyPressed(KeyType result)
    {
        keyTypeChanged?.Invoke(this, result);
    }

    public void OnKeyAdded(string externalId, KeyType result)
    {
        KeyAdded?.Invoke(this, (externalId, result));
    }

    public void OnKeyUpdated(string externalId, KeyType result)
    {
        KeyUpdated?.Invoke(this, (externalId, result));
    }

    public void OnKeyRemoved(string externalId, KeyType result)
    {
        KeyRemoved?.Invoke(this, (externalId, result));
    }

    public void OnKeyLocked(string externalId, KeyType result)
    {
        KeyLocked?.Invoke(this, (externalId, result));
    }

    public void OnKeyReleased(string externalId, KeyType result)
    {
        KeyReleased?.Invoke(this, (externalId, result));
    }

    public void OnNotified(DeviceExpectation report)
    {
        Notified?.Invoke(this, report);
    }

    /// <summary>
    /// The payload order is (remaining, index), the reverse of the first two fields of
    /// RaiseKeyBatchProgress, so subscribers must read each tuple by its own order.
    /// </summary>
    public void OnProgressChanged(int remaining, int index)
    {
        ProgressChanged?.Invoke(this, (remaining, index));
    }

    public void RaiseKeyBatchProgress(int index, int remaining, int processed)
    {
        keyBatchProgress?.Invoke(this, (index, remaining, processed));
    }

    public void RaiseKeyWritten(KeyRecord syncId)
    {
        keyWritten?.Invoke(this, syncId);
    }

    /// <summary>
    /// Subscribers get a new exception tied to syncId.Id; only the message is copied, and the
    /// original ExceptionType is not passed on.
    /// </summary>
    public void OnErrorRaised(ProgrammingException exception, KeyRecord syncId)
    {
        var ex = new ProgrammingException(exception.Message, syncId.Id);

        programmingFailed?.Invoke(this, ex);
    }

    /// <summary>
    /// Unlike OnErrorRaised, this keeps the original ExceptionType alongside the message and
    /// syncId.Id.
    /// </summary>
    public void RaiseKeyProgrammingFailed(ProgrammingException exception, KeyRecord syncId)
    {
        var ex = new ProgrammingException(exception.Message, syncId.Id, exception.ExceptionType);

        keyProgrammingFailed?.Invoke(this, ex);
    }

    public void RaiseKeyReportingFinished()
    {
        keyReportingFinished?.Invoke(this, EventArgs.Empty);
    }
}
