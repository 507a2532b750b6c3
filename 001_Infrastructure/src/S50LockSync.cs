/*
 * Moves an S50 lock's request to a planned Clear version and, once it is planned, builds a
 * programming packet for it and saves that packet. CheckAsync changes the shared request object in
 * place: later steps read the session id, operation and status that earlier steps wrote, so the
 * steps must run in this order. Cancellation is checked before each provider call, and the method
 * returns true whenever it finishes.
 */
using JaldaTra.Domain.Locks;
using JaldaTra.Shared.Locks;

internal sealed class S50LockSync : IConnectionChecker
{
    private readonly LockRequest _deviceConfig;
    private readonly ILockDeviceSession _lockSession;
    private readonly ILocksProvider _locksProvider;

    public S50LockSync(
        LockRequest deviceConfig,
        ILockDeviceSession lockSession,
        ILocksProvider locksProvider)
    {
        _deviceConfig = deviceConfig;
        _lockSession = lockSession;
        _locksProvider = locksProvider;
    }

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // A planned version whose operation is not Clear is deleted first, so that a Clear version
        // can be planned in its place.
        if (_deviceConfig.Status == DeviceStatus.Planned &&
            _deviceConfig.Operation != WorkType.Clear)
        {
            cancellationToken.ThrowIfCancellationRequested();
            await
                _locksProvider
                    .DeleteS50Version(_deviceConfig.OwnerId, _deviceConfig.SessionId);
        }

        if (_deviceConfig.Operation != WorkType.Clear)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var lockVersion = await
                _locksProvider
                    .SetS50LockToPlannedState(_deviceConfig.OwnerId, WorkType.Clear);

            // The packet steps below use this new version's id, operation and state, not the
            // values the request came in with.
            _deviceConfig.SessionId = lockVersion.Id;
            _deviceConfig.Operation = lockVersion.WorkType;
            _deviceConfig.Status = lockVersion.State;
        }

        if (_deviceConfig.Status == DeviceStatus.Planned)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var packetData = await
                _locksProvider
                    .GetS50ProgrammingPacketData(_deviceConfig.OwnerId, _deviceConfig.SessionId);

            var encodedPacket = _lockSession.BuildDeviceKey(packetData.MapPacketData(), DeviceType.S50);

            cancellationToken.ThrowIfCancellationRequested();
            await
                _locksProvider
                    .SaveS50HardPacket(
                        _deviceConfig.OwnerId,
                        _deviceConfig.SessionId,
                        encodedPacket,
                        packetData.VersionTimeStamp);
        }

        return true;
    }
}
