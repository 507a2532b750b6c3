/*
 * Starts programming a lock. BeginAsync fails when the page source has no product download
 * location. RunCoreAsync reads the session id, records ProgrammingStarted through the locks
 * provider, stores the id on the request and sends the download location to the device.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Locks;
using JaldaTra.Shared.Locks;
using JaldaTra.Domain.Common.Exceptions;

internal sealed class DeviceStatusJob : OperationFactoryBase
{
    private PageSource _pageSource;
    private ILocksProvider _locksProvider;
    private readonly LockRequest _deviceConfig;
    private readonly ILockDeviceSession _lockSession;

    public DeviceStatusJob(LockRequest deviceConfig, PageSource pageSource, ILockDeviceSession lockSession, IDeviceSession appContext, ILocksProvider locksProvider, IClientEvents eventSource) : base(deviceConfig, lockSession, appContext, eventSource)
    {
        _pageSource = pageSource;
        _locksProvider = locksProvider;
        _deviceConfig = deviceConfig;
        _lockSession = lockSession;
    }

    protected override Task BeginAsync(CancellationToken cancellationToken)
    {
        if (_pageSource.GetProductDownloadLocationForDevice() == null)
        {
            throw new InvalidOperationException("Locks application cannot be run as is not downloaded");
        }

        return Task.CompletedTask;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        var appVersion = _lockSession.GetSessionId();
        // The UNDEFINED_VERSION id ends the job with LockNotConnected before any status is written
        // or command sent.
        if (appVersion == "UNDEFINED_VERSION")
        {
            throw new ProgrammingException(ProgrammingExceptionType.LockNotConnected);
        }

        // Cancellation is checked before the status write and again before the send. A cancel
        // after the write leaves ProgrammingStarted recorded with nothing sent.
        cancellationToken.ThrowIfCancellationRequested();
        await _locksProvider.SetS50VersionState(_deviceConfig.OwnerId, _deviceConfig.SessionId, appVersion, DeviceStatus.ProgrammingStarted);
        // Reference is set only after the write succeeds.
        _deviceConfig.Reference = appVersion;
        cancellationToken.ThrowIfCancellationRequested();

        await _lockSession.SendCommand(_pageSource.GetProductDownloadLocationForDevice());
    }
}
