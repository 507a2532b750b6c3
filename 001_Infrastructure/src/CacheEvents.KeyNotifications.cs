using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal partial class CacheEvents : IClientEvents
{
    public void RaiseKeyConnectionStateChanged(KeyType result)
    {
        KeyConnectionStateChanged?.Invoke(this, result);
    }

    public void RaiseKeyDetected(string externalId, KeyType result)
    {
        KeyDetected?.Invoke(this, (externalId, result));
    }

    public void RaiseKeyConnected(string externalId, KeyType result)
    {
        KeyConnected?.Invoke(this, (externalId, result));
    }

    public void RaiseKeyDetectionLost(string externalId, KeyType result)
    {
        KeyDetectionLost?.Invoke(this, (externalId, result));
    }

    public void RaiseKeyConnectionLost(string externalId, KeyType result)
    {
        KeyConnectionLost?.Invoke(this, (externalId, result));
    }

    public void RaiseKeyReplaced(string externalId, KeyType result)
    {
        KeyReplaced?.Invoke(this, (externalId, result));
    }

    public void RaiseUnexpectedKeyConnected(DeviceExpectation report)
    {
        UnexpectedKeyConnected?.Invoke(this, report);
    }

    /// <summary>
    /// The payload order is (remaining, index), the reverse of the first two fields of
    /// RaiseKeyBatchProgress, so subscribers must read each tuple by its own order.
    /// </summary>
    public void RaiseKeyPackageTransferred(int remaining, int index)
    {
        KeyPackageTransferred?.Invoke(this, (remaining, index));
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
    public void RaiseKeyProgrammingRetry(ProgrammingException exception, KeyRecord syncId)
    {
        var ex = new ProgrammingException(exception.Message, syncId.Id);

        programmingFailed?.Invoke(this, ex);
    }

    /// <summary>
    /// Unlike RaiseKeyProgrammingRetry, this keeps the original ExceptionType alongside the message and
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
