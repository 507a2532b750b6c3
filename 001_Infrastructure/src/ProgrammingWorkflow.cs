/*
 * Decides whether the key attached to a programming session fits the key record it is meant to
 * become, and waits until it does. CheckAsync attaches handlers to packet and connection events
 * and runs Evaluate once. If that check fails, it waits on one completion source, which the
 * handlers complete when a later Evaluate succeeds. Evaluate checks connection, packet validity,
 * device type, firmware build and serial number in that order, reports the first failure through
 * the client events and returns false. On a reconnection the handlers are detached, a FinishStep
 * check is awaited, and then they are attached again and Evaluate runs again.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

internal sealed class ProgrammingWorkflow : IConnectionChecker
{
    /// <summary>
    /// Plain decimal format, so a packet serial of "0042" parses to 42 and is reported as "42".
    /// </summary>
    private const string KeyNumberFormat = "D";

    private readonly KeyRecord connectedDevice;
    private readonly IHardPacketService programmableKey;
    private readonly IDeviceSession keyProgrammingClient;
    private readonly IClientEvents outputProvider;
    private readonly bool refreshConnection;
    /// <summary>
    /// Only handlers set it, and only to true, through TrySetResult, because more than one handler
    /// can succeed and a second set must not throw.
    /// </summary>
    private readonly TaskCompletionSource<bool> completion;
    /// <summary>
    /// Kept by CheckAsync so that the reconnection handler can pass the same token to FinishStep.
    /// </summary>
    private CancellationToken cancellationToken;

    public ProgrammingWorkflow(KeyRecord connectedDevice, IHardPacketService programmableKey, IDeviceSession keyProgrammingClient, IClientEvents outputProvider, bool refreshConnection = false)
    {
        this.connectedDevice = connectedDevice;
        this.programmableKey = programmableKey;
        this.keyProgrammingClient = keyProgrammingClient;
        this.outputProvider = outputProvider;
        this.refreshConnection = refreshConnection;
        completion = new TaskCompletionSource<bool>();
    }

    /// <summary>
    /// Any status other than Programmed counts as blank, not only an explicit empty state.
    /// </summary>
    private bool IsBlankKey => this.connectedDevice.ProgrammingStatus != KeyProgrammingState.Programmed;

    private bool HasKeyId => !string.IsNullOrEmpty(this.connectedDevice.Code);

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        this.cancellationToken = cancellationToken;
        // Handlers are attached before the first Evaluate, so a packet change that arrives during
        // that check is not lost.
        this.Subscribe();
        try
        {
            if (!this.Evaluate())
            {
                // Cancellation throws out of here instead of returning false, so the method can
                // only return true; the finally block still detaches the handlers.
                await this.completion.Task.WaitAsync(cancellationToken);
            }

            return true;
        }
        finally
        {
            this.Unsubscribe();
        }
    }

    /// <summary>
    /// Each guard reports its own failure before returning false, so only the first failing check
    /// is shown to the user.
    /// </summary>
    private bool Evaluate()
    {
        if (!this.keyProgrammingClient.IsConnected())
        {
            this.ReportDisconnected();
            return false;
        }

        if (!this.programmableKey.IsPacketValid)
        {
            this.outputProvider.OnKeyStateReported(this.refreshConnection, this.connectedDevice, !this.HasKeyId);
            return false;
        }

        if (this.TryReportKeyTypeMismatch())
        {
            return false;
        }

        // A refreshed connection to a blank record that already has a code skips the type and
        // firmware checks and compares only the serial number.
        if (this.refreshConnection && this.IsBlankKey && this.HasKeyId)
        {
            return this.MatchesProgrammableKey();
        }

        // A version that is not numeric becomes null, and the firmware validators then reject it
        // without reporting anything.
        int? firmwareBuild = int.TryParse(this.programmableKey.PacketVersion, out int build) ? build : null;
        string keyNumber = int.TryParse(this.programmableKey.PacketSerial, out int number) ? number.ToString(KeyNumberFormat) : string.Empty;
        KeyType keyType = this.connectedDevice.Kind;

        // Blank keys return inside each case; programmed keys break out to the code checks below.
        switch (keyType)
        {
            case KeyType.KeyFob:
                if (this.IsBlankKey)
                {
                    if (!this.programmableKey.IsPacketPending)
                    {
                        this.outputProvider.ReportKeyType(this.connectedDevice.Kind);
                        return false;
                    }

                    if (!this.programmableKey.IsPacketLocked)
                    {
                        this.outputProvider.OnWrongKeyFobConnectedInProgramming(this.connectedDevice.Title ?? string.Empty, KeyType.KeyFob);
                        return false;
                    }

                    // The result depends on the firmware build alone, because Kind is already
                    // KeyFob in this case.
                    return this.connectedDevice.Kind == KeyType.KeyFob && this.ValidateKeyFobType(firmwareBuild);
                }

                break;

            case KeyType.K5Key:
                if (this.IsBlankKey)
                {
                    if (!this.programmableKey.IsPacketOpen)
                    {
                        this.outputProvider.ReportKeyType(this.connectedDevice.Kind);
                        return false;
                    }

                    if (!this.programmableKey.IsPacketLocked)
                    {
                        this.outputProvider.OnWrongKeyFobConnectedInProgramming(keyNumber, KeyType.K5Key);
                        return false;
                    }

                    return this.connectedDevice.Kind == KeyType.K5Key && this.ValidateK5KeyType(firmwareBuild);
                }

                break;

            default:
                throw new ArgumentOutOfRangeException($"Key type {this.connectedDevice.Kind}");
        }

        // Only programmed keys reach this point. A locked packet means the key still holds data,
        // and a packet that is not ready cannot be reprogrammed.
        if (this.connectedDevice.HasCode)
        {
            if (this.programmableKey.IsPacketLocked)
            {
                this.outputProvider.OnNotEmptyKeyConnected(this.connectedDevice.Title ?? string.Empty, this.connectedDevice.Kind);
                return false;
            }

            if (!this.programmableKey.IsPacketReady)
            {
                this.outputProvider.OnInvalidKeyConnectedInReprogramming(this.connectedDevice.Title ?? string.Empty, this.connectedDevice.Kind);
                return false;
            }
        }

        return this.MatchesProgrammableKey();
    }

    private bool MatchesProgrammableKey()
    {
        if (this.connectedDevice.Code == this.programmableKey.PacketSerial)
        {
            return true;
        }

        this.outputProvider.OnWrongKeyConnected(this.connectedDevice.Title ?? string.Empty, this.connectedDevice.Kind);
        return false;
    }

    /// <summary>
    /// A fob record with an open packet means a K5 key is attached, and a K5 record with a pending
    /// packet means a fob is attached; any other combination is left to Evaluate.
    /// </summary>
    private bool TryReportKeyTypeMismatch()
    {
        KeyType keyType = this.connectedDevice.Kind;
        ConnectedDeviceType? expectedDeviceType = null;

        if (keyType == KeyType.KeyFob)
        {
            if (this.programmableKey.IsPacketOpen)
            {
                expectedDeviceType = ConnectedDeviceType.K5Key;
            }
        }
        else if (keyType == KeyType.K5Key)
        {
            if (this.programmableKey.IsPacketPending)
            {
                expectedDeviceType = ConnectedDeviceType.KeyFob;
            }
        }

        if (!expectedDeviceType.HasValue)
        {
            return false;
        }

        // The record title is sent as the serial only for programmed keys, because a blank record
        // has no title to show.
        string? serialNumber = this.IsBlankKey ? null : this.connectedDevice.Title;

        this.outputProvider.ReportKeyResult(new DeviceExpectation(keyType, expectedDeviceType.Value, serialNumber));
        return true;
    }

    private bool ValidateKeyFobType(int? intValue)
    {
        if (!intValue.HasValue)
        {
            return false;
        }

        // For example, build 2149 fails and reports (2149, 2150), while 2150 passes.
        if (intValue.GetValueOrDefault() >= 2150)
        {
            return true;
        }

        this.outputProvider.OnOldKeyFobConnected(intValue.Value, 2150);
        return false;
    }

    private bool ValidateK5KeyType(int? intValue)
    {
        if (!intValue.HasValue)
        {
            return false;
        }

        int build = intValue.GetValueOrDefault();

        // Build 217 and any build from 257 up pass; build 230 fails and reports (230, 217, 257).
        if (build >= 257 || build == 217)
        {
            return true;
        }

        this.outputProvider.OnOldK5KeyConnected(intValue.Value, 217, 257);
        return false;
    }

    /// <summary>
    /// A device-type mismatch takes priority. After that, only Valid, Empty and Unknown states lead
    /// to any action.
    /// </summary>
    private void OnDeviceStateChanged(object? sender, DeviceConnectedEventArgs e)
    {
        if (this.TryReportDeviceMismatch(e))
        {
            return;
        }

        DeviceState state = e.GetDeviceState();

        if (state is DeviceState.Valid or DeviceState.Empty)
        {
            // Only a fully successful Evaluate ends the wait in CheckAsync; a failed one has
            // already reported its reason.
            if (this.Evaluate())
            {
                completion.TrySetResult(true);
            }

            return;
        }

        if (state != DeviceState.Unknown)
        {
            return;
        }

        // An Unknown state with a ready packet is reported as a wrong key instead of an invalid
        // one.
        if (this.programmableKey.IsPacketReady)
        {
            this.ReportRecoverableFailure(e);
            return;
        }

        this.outputProvider.OnInvalidKeyConnectedInReprogramming(this.connectedDevice.Title ?? string.Empty, this.connectedDevice.Kind);
    }

    /// <summary>
    /// The type reported by the event is compared with the record kind; when the event carries no
    /// type, nothing is reported.
    /// </summary>
    private bool TryReportDeviceMismatch(DeviceConnectedEventArgs e)
    {
        ConnectedDeviceType? deviceType = e.GetConnectedDeviceType();

        if (!deviceType.HasValue)
        {
            return false;
        }

        KeyType keyType = this.connectedDevice.Kind;
        bool isMismatch;

        if (keyType == KeyType.KeyFob)
        {
            isMismatch = deviceType != ConnectedDeviceType.KeyFob;
        }
        else if (keyType == KeyType.K5Key)
        {
            isMismatch = deviceType != ConnectedDeviceType.K5Key;
        }
        else
        {
            isMismatch = false;
        }

        if (!isMismatch)
        {
            return false;
        }

        string? serialNumber = this.IsBlankKey ? null : this.connectedDevice.Title;

        this.outputProvider.ReportKeyResult(new DeviceExpectation(keyType, deviceType.Value, serialNumber));
        return true;
    }

    private void ReportRecoverableFailure(DeviceConnectedEventArgs e)
    {
        KeyType keyType = this.connectedDevice.Kind;

        if (this.IsBlankKey)
        {
            this.outputProvider.OnWrongKeyFobConnectedInProgramming(string.Empty, keyType);
        }
        else
        {
            this.outputProvider.OnInvalidKeyConnectedInReprogramming(this.connectedDevice.Title ?? string.Empty, keyType);
        }
    }

    /// <summary>
    /// Attached to PacketFailed. It only reports the key state and never completes the wait.
    /// </summary>
    private void OnSerialNumberChanged(object? sender, EventArgs e)
    {
        this.outputProvider.OnKeyStateReported(this.refreshConnection, this.connectedDevice, !this.HasKeyId);
    }

    /// <summary>
    /// async void because it is an event handler, so cancellation is caught here; an exception that
    /// escapes such a method cannot be observed by any caller.
    /// </summary>
    private async void OnConnectionChanged(object? sender, EventArgs e)
    {
        try
        {
            this.ReportDisconnected();
            // Handlers stay detached while FinishStep waits, so packet events during the
            // reconnection do not trigger Evaluate.
            this.Unsubscribe();

            await new FinishStep(this.keyProgrammingClient, this.outputProvider, this.refreshConnection).CheckAsync(this.cancellationToken);

            this.Subscribe();

            if (this.Evaluate())
            {
                completion.TrySetResult(true);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// With a refreshed connection, a disconnect is reported as a retry loop rather than a plain
    /// disconnect.
    /// </summary>
    private void ReportDisconnected()
    {
        if (this.refreshConnection)
        {
            this.outputProvider.OnRetryLoopDetected(new ProgrammingRetryLoopEventArgs(ProgrammingRetryReason.ProgrammingKeyDisconnected, null));
            return;
        }

        this.outputProvider.NotifyDisconnected();
    }

    /// <summary>
    /// Must be matched by Unsubscribe, which CheckAsync does in its finally block and the
    /// reconnection handler does around FinishStep.
    /// </summary>
    private void Subscribe()
    {
        this.programmableKey.PacketUpdated += this.OnDeviceStateChanged;
        this.programmableKey.PacketFailed += this.OnSerialNumberChanged;
        this.keyProgrammingClient.Connected += this.OnConnectionChanged;
    }

    private void Unsubscribe()
    {
        this.programmableKey.PacketUpdated -= this.OnDeviceStateChanged;
        this.programmableKey.PacketFailed -= this.OnSerialNumberChanged;
        this.keyProgrammingClient.Connected -= this.OnConnectionChanged;
    }
}
