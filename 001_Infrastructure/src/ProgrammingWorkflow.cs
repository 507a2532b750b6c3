using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

internal sealed class ProgrammingWorkflow : IConnectionChecker
{
    private const string KeyNumberFormat = "KEY_NUMBER_FORMAT";

    private readonly KeyRecord connectedDevice;
    private readonly IHardPacketService programmableKey;
    private readonly IDeviceSession keyProgrammingClient;
    private readonly IClientEvents outputProvider;
    private readonly bool refreshConnection;
    private readonly TaskCompletionSource<bool> completion;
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

    private bool IsBlankKey => !this.connectedDevice.IsProgrammed;

    private bool HasKeyId => !string.IsNullOrEmpty(this.connectedDevice.KeyId);

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        this.cancellationToken = cancellationToken;
        this.Subscribe();
        try
        {
            if (!this.Evaluate())
            {
                await this.completion.Task.WaitAsync(cancellationToken);
            }

            return true;
        }
        finally
        {
            this.Unsubscribe();
        }
    }

    private bool Evaluate()
    {
        if (!this.keyProgrammingClient.IsConnected)
        {
            this.ReportDisconnected();
            return false;
        }

        if (!this.programmableKey.IsLoaded)
        {
            this.outputProvider.ProgrammingResult(this.refreshConnection, this.connectedDevice, !this.HasKeyId);
            return false;
        }

        if (this.TryReportKeyTypeMismatch())
        {
            return false;
        }

        if (this.refreshConnection && this.IsBlankKey && this.HasKeyId)
        {
            return this.MatchesProgrammableKey();
        }

        int? firmwareBuild = int.TryParse(this.programmableKey.FirmwareBuild, out int build) ? build : null;
        string keyNumber = int.TryParse(this.programmableKey.KeyId, out int number) ? number.ToString(KeyNumberFormat) : string.Empty;
        KeyType keyType = this.connectedDevice.KeyType;

        switch (keyType)
        {
            case KeyType.Maxx:
                if (this.IsBlankKey)
                {
                    if (!this.programmableKey.IsMaxx)
                    {
                        this.outputProvider.ReportKeyTypeMismatch(this.connectedDevice.KeyType);
                        return false;
                    }

                    if (!this.programmableKey.IsAssigned)
                    {
                        this.outputProvider.ReportKeyNotAssigned(this.connectedDevice.SerialNumber ?? string.Empty, KeyType.Maxx);
                        return false;
                    }

                    return this.connectedDevice.KeyType == KeyType.Maxx && this.ValidateMaxxKeyType(firmwareBuild);
                }

                break;

            case KeyType.Guard:
                if (this.IsBlankKey)
                {
                    if (!this.programmableKey.IsGuard)
                    {
                        this.outputProvider.ReportKeyTypeMismatch(this.connectedDevice.KeyType);
                        return false;
                    }

                    if (!this.programmableKey.IsAssigned)
                    {
                        this.outputProvider.ReportKeyNotAssigned(keyNumber, KeyType.Guard);
                        return false;
                    }

                    return this.connectedDevice.KeyType == KeyType.Guard && this.ValidateGuardKeyType(firmwareBuild);
                }

                break;

            default:
                throw new ArgumentOutOfRangeException($"Key type {this.connectedDevice.KeyType}");
        }

        if (this.connectedDevice.IsRegistered)
        {
            if (this.programmableKey.IsAssigned)
            {
                this.outputProvider.ReportKeyAlreadyRegistered(this.connectedDevice.SerialNumber ?? string.Empty, this.connectedDevice.KeyType);
                return false;
            }

            if (!this.programmableKey.CanRecover)
            {
                this.outputProvider.ReportKeyReadFailed(this.connectedDevice.SerialNumber ?? string.Empty, this.connectedDevice.KeyType);
                return false;
            }
        }

        return this.MatchesProgrammableKey();
    }

    private bool MatchesProgrammableKey()
    {
        if (this.connectedDevice.KeyId == this.programmableKey.KeyId)
        {
            return true;
        }

        this.outputProvider.ReportSerialNumberMismatch(this.connectedDevice.SerialNumber ?? string.Empty, this.connectedDevice.KeyType);
        return false;
    }

    private bool TryReportKeyTypeMismatch()
    {
        KeyType keyType = this.connectedDevice.KeyType;
        ConnectedDeviceType? expectedDeviceType = null;

        if (keyType == KeyType.Maxx)
        {
            if (this.programmableKey.IsGuard)
            {
                expectedDeviceType = ConnectedDeviceType.Guard;
            }
        }
        else if (keyType == KeyType.Guard)
        {
            if (this.programmableKey.IsMaxx)
            {
                expectedDeviceType = ConnectedDeviceType.Maxx;
            }
        }

        if (!expectedDeviceType.HasValue)
        {
            return false;
        }

        string? serialNumber = this.IsBlankKey ? null : this.connectedDevice.SerialNumber;

        this.outputProvider.ReportKeyResult(new DeviceExpectation(keyType, expectedDeviceType.Value, serialNumber));
        return true;
    }

    private bool ValidateMaxxKeyType(int? intValue)
    {
        if (!intValue.HasValue)
        {
            return false;
        }

        if (intValue.GetValueOrDefault() >= 2150)
        {
            return true;
        }

        this.outputProvider.ReportMaxxFirmwareTooOld(intValue.Value, 2150);
        return false;
    }

    private bool ValidateGuardKeyType(int? intValue)
    {
        if (!intValue.HasValue)
        {
            return false;
        }

        int build = intValue.GetValueOrDefault();

        if (build >= 257 || build == 217)
        {
            return true;
        }

        this.outputProvider.ReportGuardFirmwareUnsupported(intValue.Value, 217, 257);
        return false;
    }

    private void OnDeviceStateChanged(object? sender, DeviceConnectedEventArgs e)
    {
        if (this.TryReportDeviceMismatch(e))
        {
            return;
        }

        DeviceState state = e.State;

        if (state is DeviceState.Connected or DeviceState.Ready)
        {
            if (this.Evaluate())
            {
                completion.TrySetResult(true);
            }

            return;
        }

        if (state != DeviceState.Failed)
        {
            return;
        }

        if (this.programmableKey.CanRecover)
        {
            this.ReportRecoverableFailure(e);
            return;
        }

        this.outputProvider.ReportKeyReadFailed(this.connectedDevice.SerialNumber ?? string.Empty, this.connectedDevice.KeyType);
    }

    private bool TryReportDeviceMismatch(DeviceConnectedEventArgs e)
    {
        ConnectedDeviceType? deviceType = e.DeviceType;

        if (!deviceType.HasValue)
        {
            return false;
        }

        KeyType keyType = this.connectedDevice.KeyType;
        bool isMismatch;

        if (keyType == KeyType.Maxx)
        {
            isMismatch = deviceType != ConnectedDeviceType.Maxx;
        }
        else if (keyType == KeyType.Guard)
        {
            isMismatch = deviceType != ConnectedDeviceType.Guard;
        }
        else
        {
            isMismatch = false;
        }

        if (!isMismatch)
        {
            return false;
        }

        string? serialNumber = this.IsBlankKey ? null : this.connectedDevice.SerialNumber;

        this.outputProvider.ReportKeyResult(new DeviceExpectation(keyType, deviceType.Value, serialNumber));
        return true;
    }

    private void ReportRecoverableFailure(DeviceConnectedEventArgs e)
    {
        KeyType keyType = this.connectedDevice.KeyType;

        if (this.IsBlankKey)
        {
            this.outputProvider.ReportKeyNotAssigned(string.Empty, keyType);
        }
        else
        {
            this.outputProvider.ReportKeyReadFailed(this.connectedDevice.SerialNumber ?? string.Empty, keyType);
        }
    }

    private void OnSerialNumberChanged(object? sender, EventArgs e)
    {
        this.outputProvider.ProgrammingResult(this.refreshConnection, this.connectedDevice, !this.HasKeyId);
    }

    private async void OnConnectionChanged(object? sender, EventArgs e)
    {
        try
        {
            this.ReportDisconnected();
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

    private void ReportDisconnected()
    {
        if (this.refreshConnection)
        {
            this.outputProvider.RequestRetry(new RetryRequest(ProgrammingRetryReason.KeyAssociatedWithCsk, null));
            return;
        }

        this.outputProvider.ReportDisconnected();
    }

    private void Subscribe()
    {
        this.programmableKey.DeviceStateChanged += this.OnDeviceStateChanged;
        this.programmableKey.KeyChanged += this.OnSerialNumberChanged;
        this.keyProgrammingClient.ConnectionChanged += this.OnConnectionChanged;
    }

    private void Unsubscribe()
    {
        this.programmableKey.DeviceStateChanged -= this.OnDeviceStateChanged;
        this.programmableKey.KeyChanged -= this.OnSerialNumberChanged;
        this.keyProgrammingClient.ConnectionChanged -= this.OnConnectionChanged;
    }
}
