/*
 * Wraps an auth session as the view model for a programming key, and exposes it through two
 * interfaces whose explicit members forward to the public methods above them. The constructor
 * subscribes four session events, each re-raised as one of this class's events, and Dispose
 * detaches them. A session state change first checks the key list for a device matching the
 * session token, then computes a DeviceState from the session's checks and, when it is Valid,
 * hands this object to the session runner. The programming steps (EnsureKeyState, SetKeyValue,
 * CreateKeySession) throw ProgrammingException, with a translated message when the configuration
 * returns an error code.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using JaldaTra.Application.Programming;
using JaldaTra.Shared;
using JaldaTra.Shared.Messages;

public class ProgrammingKeyViewModel : IDeviceSession, IDisposable, IProgrammingKeyProgrammingManager
{
    /// <summary>
    /// Compared both with the configuration's Holder, where a match makes SetKeyValue skip the
    /// assignment, and with an incoming message's Page, where a match makes OnDataReceived report
    /// Valid instead of Empty.
    /// </summary>
    private const int KeyReadyCode = 134;

    private readonly ITimeZoneProvider _dataService;
    private readonly IClientEvents _eventSource;
    private readonly IProgrammingKeyQuery _driverScanner;
    private readonly IAuthSession _session;
    private readonly ILocksProvider _locksProvider;
    private readonly IMessenger _messenger;
    private readonly ErrorTranslator _errorTranslator;
    private readonly ISessionRunner _driverDetector;
    /// <summary>
    /// Set after the first state change so the drivers-detected message is sent at most once per
    /// instance.
    /// </summary>
    private bool _checkedOnce = false;

    public event EventHandler RequestFailed;
    public event EventHandler<DeviceStateEventArgs> DeviceStateChanged;
    public event EventHandler StatusRefreshed;
    public event EventHandler<DeviceStateEventArgs> KeyStatusChanged;
    public event EventHandler Connected;

    public ProgrammingKeyViewModel(
        IAuthSession session,
        ILocksProvider locksProvider,
        IProgrammingKeyQuery driverScanner,
        ITimeZoneProvider dataService,
        IClientEvents eventSource,
        ErrorTranslator errorTranslator,
        IMessenger messenger,
        ISessionRunner driverDetector)
    {
        _dataService = dataService;
        _eventSource = eventSource;
        _driverScanner = driverScanner;
        _locksProvider = locksProvider;
        _errorTranslator = errorTranslator;
        _session = session;
        _messenger = messenger;
        _driverDetector = driverDetector;

        // These subscriptions keep this instance reachable from the session until Dispose removes
        // the same four handlers.
        _session.StateChanged += OnStateChanged;
        _session.Connected += OnSessionConnected;
        _session.DataReceived += OnDataReceived;
        _session.Disconnected += OnDisconnected;
    }

    public bool IsKeyReady()
    {
        // IsActive is written by DetectDriversAsync: it becomes true only when a listed driver's
        // serial number matches the session token.
        return _session.IsActive;
    }

    public bool IsAuthorized()
    {
        return _session.TryReset(false);
    }

    public int GetConnectedKeyId()
    {
        return _session.Configuration.PortState;
    }

    public string GetKeySerial()
    {
        // This getter and the text getters below return an empty string instead of null when the
        // session member is missing.
        return _session.CurrentMode?.Size.ToString() ?? string.Empty;
    }

    public string GetDeviceIdText()
    {
        return _session.GetRetryCount()?.ToString() ?? string.Empty;
    }

    public string GetNextIdText()
    {
        return _session.GetMaxRetries()?.ToString() ?? string.Empty;
    }

    public string GetProgrammingKeyName()
    {
        return _session.CurrentMode?.Generation.ToString() ?? string.Empty;
    }

    public int GetKeyIdOrDefault()
    {
        // Falls back to 0 when there are no active settings. EnsureKeyState reads the same
        // PortState without this fallback, so there a null never matches.
        return _session.ActiveSettings?.PortState ?? 0;
    }

    public string GetKeyLabel()
    {
        return _session.ActiveSettings?.Title ?? string.Empty;
    }

    public void Dispose()
    {
        _session.StateChanged -= OnStateChanged;
        _session.Connected -= OnSessionConnected;
        _session.DataReceived -= OnDataReceived;
        _session.Disconnected -= OnDisconnected;
    }

    public async Task RunInBackgroundAsync()
    {
        // StartNew runs StopSession on a thread-pool thread, and the returned task completes only
        // after Stop and IsConnected have both run.
        await Task.Factory.StartNew(StopSession);
    }

    public DeviceState GetDeviceState()
    {
        // The checks run in a fixed order. A disabled session throws instead of returning a state,
        // and IsEnabled only becomes true at the end of DetectDriversAsync. After that, a failed
        // TryReset(false) gives Disconnected, IsReady gives Empty, IsKeyReady gives Valid, and
        // anything else gives Invalid. Example: reset succeeds, IsReady is false and IsActive is
        // true, so the result is Valid.
        if (!_session.IsEnabled)
        {
            throw new Exception(EnabledGate.DecodeString("", 13, "IGNGS5FD9QIDYSVIJVFDKHLF3GNW1ORHTKU7EXO77TFNC2WG2H06H"));
        }

        if (!_session.TryReset(false))
        {
            return DeviceState.Disconnected;
        }

        if (_session.IsReady())
        {
            return DeviceState.Empty;
        }

        if (IsKeyReady())
        {
            return DeviceState.Valid;
        }

        return DeviceState.Invalid;
    }

    public void SubmitKeyCommand(Guid messageId, string value)
    {
        // Each call builds a fresh RequestKeyBuilder on the current configuration, and passes the
        // message id and value to ResolveKey with a final false.
        CreateKeyClient().ResolveKey(value, EnabledGate.DecodeString("", 4, "ZTDZ4ZGQVT86LZSYBTHMNOXX1NQZAEBWU8WXI5FH2B4UE0RHLMIOKNWC"), messageId, false);
    }

    public async Task LoadKeyDataAsync()
    {
        // A null time zone name is reported as ServerError, and nothing is written to the key.
        var data = await _dataService.GetCurrentTimeZoneName();
        if (data == null)
        {
            _eventSource.OnTimePacketNotReceived(TimePacketFailureCode.ServerError);
            return;
        }

        try
        {
            // Only ProgrammingException is mapped to ProgrammingKeyError; any other exception
            // reaches the caller.
            await _session.ReadValueAsync(data, (int)_session.Configuration.GetFobType());
        }
        catch (ProgrammingException)
        {
            _eventSource.OnTimePacketNotReceived(TimePacketFailureCode.ProgrammingKeyError);
        }
    }

    public async Task SyncProgrammingResultsAsync()
    {
        try
        {
            var drivers = _session.CreateRequest();
            // The block runs when there are any entries or retired entries, but the loop walks
            // only AllEntries. With retired entries alone, the loop does nothing and the ack-read
            // event is still raised.
            if (drivers.AllEntries().Count > 0 || drivers.RetiredEntries().Count > 0)
            {
                var builder = new RequestKeyBuilder(_session.Configuration);
                foreach (ContentRecord entry in drivers.AllEntries())
                {
                    try
                    {
                        // For each entry, the short key is sent first. BuildRequestKey runs only
                        // if that send did not throw, and it uses the session timeout, or 0 when
                        // there is none.
                        var key = builder.BuildShortKey(
                            entry.GetId().ToString(EnabledGate.DecodeString("", 18, "KJR0PVCJIQWLCXJ52682TZJI0N6PA30HFE4EH7ZYSR31R78CJ94WK")),
                            entry.Identifier);
                        await _locksProvider.SendProgrammingResult(key);
                        builder.BuildRequestKey(
                            entry.GetId().ToString(EnabledGate.DecodeString("", 18, "KJR0PVCJIQWLCXJ52682TZJI0N6PA30HFE4EH7ZYSR31R78CJ94WK")),
                            entry.Identifier.ToString().Replace(EnabledGate.DecodeString("", 18, "KJR0PVCJIQWLCXJ52682TZJI0N6PA30HFE4EH7ZYSR31R78CJ94WK"), ""),
                            _session.GetTimeout().GetValueOrDefault());
                    }
                    catch (IxneZoRestException ex)
                    {
                        // A REST failure is reported for this entry only, and the loop goes on
                        // with the next one.
                        _eventSource.OnErrorSendingAckPacketToServer(ex);
                    }
                }
                _eventSource.OnAckPacketReadFromProgrammingKey();
            }

            // Reached only when nothing above has thrown; an exception skips straight to the catch
            // below.
            drivers.Dispose();
        }
        catch (Exception)
        {
        }
    }

    public void EnsureKeyState(int keyId)
    {
        // Each check below throws its own ProgrammingException, in this order: key attached
        // (TryReset true), CanRetry, then keyId equal to the active port state. If HasPending is
        // already true, the method returns without calling GetItems. Otherwise it calls GetItems,
        // throws on its error code, restarts the session and requires HasPending to be true
        // afterwards.
        _session.Start();
        if (!_session.TryReset(true))
        {
            throw new ProgrammingException(SharedStrings.ProgrammingKeyDisconnected);
        }

        if (!_session.CanRetry())
        {
            throw new ProgrammingException(SharedStrings.ProgrammingKeyNotAttachedToConnectedProgrammingKey);
        }

        // When ActiveSettings is null, the lifted comparison of an int with null is true, so a
        // missing setting always throws here.
        if (keyId != _session.ActiveSettings?.PortState)
        {
            throw new ProgrammingException(LocalizedStrings.ResourceTextSeventh());
        }

        if (_session.HasPending())
        {
            return;
        }

        var result = _session.GetItems();
        if (result.HasError())
        {
            throw new ProgrammingException(_errorTranslator.GetMessage(result.Error.Code));
        }

        _session.Start();
        if (!_session.HasPending())
        {
            throw new ProgrammingException(LocalizedStrings.ResourceTextSixth());
        }
    }

    public SecretRequest CreateKeySession(string name, string description, int index)
    {
        // Both ids are GUIDs in "N" format, which gives 32 hex characters without hyphens. The
        // same two strings go into the config block and into the returned SecretRequest, so the
        // caller holds the ids written to the key.
        var firstId = Guid.NewGuid().ToString("N");
        var secondId = Guid.NewGuid().ToString("N");
        var result = _session.Configuration.SendConfigBlock(
            firstId,
            secondId,
            EnabledGate.DecodeString("", 19, "JX3Z55KQC8R6BUY7ANKWMTW2ZYNPPZJHPMF9ODDA9YEHC9CZKE305D"),
            description,
            name,
            index.ToString(EnabledGate.DecodeString("", 19, "JX3Z55KQC8R6BUY7ANKWMTW2ZYNPPZJHPMF9ODDA9YEHC9CZKE305D")));
        if (result.HasError())
        {
            throw new ProgrammingException(_errorTranslator.GetMessage(result.Error.Code));
        }

        // Its return value is discarded, and it is reached only after the send reported no error.
        _session.IsConnected();
        return new SecretRequest(firstId, secondId);
    }

    public void SetKeyValue(int value)
    {
        if (!_session.CanRetry())
        {
            throw new ProgrammingException(SharedStrings.ProgrammingKeyNotAttachedToConnectedProgrammingKey);
        }

        // When the holder already equals KeyReadyCode, the method returns without sending the
        // assignment or restarting the session.
        if ((int)_session.Configuration.Holder == KeyReadyCode)
        {
            return;
        }

        // The value is formatted and sent with 16 as the second argument. Start below runs only
        // when no error came back.
        var result = _session.Configuration.SendFobAssignment(value.ToString(EnabledGate.DecodeString("", 12, "4HEPHLQR7GRX9DTUAFMG1Q7W8OD0ONELCMKCQUR4X1WM2G4CEU8H69LAI1M70OR")), 16);
        if (result.HasError())
        {
            throw new ProgrammingException(_errorTranslator.GetMessage(result.Error.Code));
        }

        _session.Start();
    }

    public bool IsKeyAttached()
    {
        return _session.TryReset(true);
    }

    public bool IsKeyProgramming()
    {
        // Start runs before CanRetry, so the answer comes from a freshly started session.
        _session.Start();
        return _session.CanRetry();
    }

    public bool IsKeyEnabled()
    {
        return _session.HasPending();
    }

    private async Task DetectDriversAsync()
    {
        try
        {
            // A REST failure clears IsActive and raises RequestFailed. HTTP failures and
            // cancellations raise RequestFailed but leave IsActive as it was. Any other exception
            // escapes and skips setting IsEnabled.
            var drivers = await _driverScanner.GetKeyList();
            _session.IsActive = drivers.Any(MatchesDriver);
        }
        catch (IxneZoRestException)
        {
            _session.IsActive = false;
            RequestFailed?.Invoke(this, EventArgs.Empty);
        }
        catch (HttpRequestException)
        {
            RequestFailed?.Invoke(this, EventArgs.Empty);
        }
        catch (OperationCanceledException)
        {
            RequestFailed?.Invoke(this, EventArgs.Empty);
        }

        // Reached after success or any of the three caught failures, so GetDeviceState's enabled
        // check passes afterwards.
        _session.IsEnabled = true;
    }

    private IPathBuilder CreateKeyClient()
    {
        return new RequestKeyBuilder(_session.Configuration);
    }

    /// <summary>
    /// As an async void event handler, any exception not caught here goes to the synchronization
    /// context and never reaches the session that raised the event.
    /// </summary>
    private async void OnStateChanged(object sender, MessageEventArgs e)
    {
        await DetectDriversAsync();

        if (!_checkedOnce)
        {
            // Because of the null-conditional call, a null messenger skips the message, but the
            // flag is still set.
            _messenger?.Send(new ProgrammingKeyDriversDetectedMessage());
            _checkedOnce = true;
        }

        var state = GetDeviceState();
        DeviceStateChanged?.Invoke(this, new DeviceStateEventArgs { State = state });

        if (state == DeviceState.Valid)
        {
            try
            {
                // Only a Valid state starts the session runner. Any exception it throws ends this
                // handler without being passed on.
                await _driverDetector.RunSession(this);
            }
            catch (Exception)
            {
            }
        }
    }

    private void OnSessionConnected(object sender, EventArgs e)
    {
        StatusRefreshed?.Invoke(this, e);
    }

    private void OnDataReceived(object sender, MessageEventArgs e)
    {
        // Only Valid or Empty can come from here: the message Page, cast to int, equal to
        // KeyReadyCode gives Valid, and any other value gives Empty.
        KeyStatusChanged?.Invoke(this, new DeviceStateEventArgs
        {
            State = (int)e.Message.Page == KeyReadyCode ? DeviceState.Valid : DeviceState.Empty
        });
    }

    private void OnDisconnected(object sender, EventArgs e)
    {
        Connected?.Invoke(this, e);
    }

    private void StopSession()
    {
        // Stop runs before IsConnected, whose result is ignored.
        _session.Stop();
        _session.IsConnected();
    }

    private bool MatchesDriver(DeviceInfo driver)
    {
        // Used as the Any predicate, so the scan stops at the first driver whose serial text
        // equals GetToken(true).
        return driver.SerialNumber.ToString() == _session.GetToken(true);
    }

    // IProgrammingKeyProgrammingManager, as the dialogs name these members. Connected is raised
    // by OnDisconnected, so it stands for the key's disconnection. The key is reported connected
    // both as a record held to the device (KeyStatusChanged) and as the device's own record on its
    // serial port, once the backend has been asked whether it is the user's (DeviceStateChanged,
    // with the valid, empty or invalid state the top bar shows).
    event EventHandler<DeviceStateEventArgs> IProgrammingKeyProgrammingManager.ProgrammingKeyConnected
    {
        add
        {
            // One handler added here is subscribed to both events and may fire from either.
            // Removing it needs the same delegate instance to detach it from both.
            KeyStatusChanged += value;
            DeviceStateChanged += value;
        }
        remove
        {
            KeyStatusChanged -= value;
            DeviceStateChanged -= value;
        }
    }

    // The device's own key goes when the session is reset on the device's close notice
    // (ConnectionSession.OnStatusChanged raises Connected, handed on here as StatusRefreshed).
    event EventHandler IProgrammingKeyProgrammingManager.ProgrammingKeyDisconnected
    {
        add
        {
            // Both events end up raised from session notices, OnDisconnected and
            // OnSessionConnected, so one handler sees either.
            Connected += value;
            StatusRefreshed += value;
        }
        remove
        {
            Connected -= value;
            StatusRefreshed -= value;
        }
    }

    event EventHandler IProgrammingKeyProgrammingManager.NetworkErrorOccurred
    {
        add => RequestFailed += value;
        remove => RequestFailed -= value;
    }

    bool IProgrammingKeyProgrammingManager.IsProgrammingKeyReady => IsKeyReady();

    bool IProgrammingKeyProgrammingManager.IsProgrammingKeyConnected() => IsKeyAttached();

    bool IProgrammingKeyProgrammingManager.IsValidProgrammingKeyConnected() => IsAuthorized();

    /// <summary>
    /// Clears only PendingMode; no session call or event follows.
    /// </summary>
    void IProgrammingKeyProgrammingManager.ResetProgrammingStatus() => _session.PendingMode = null;

    // IDeviceSession, as the programming steps name these members: each hands on to the member
    // above that does its work.
    event EventHandler<DeviceStateEventArgs> IDeviceSession.StateChanged
    {
        add => DeviceStateChanged += value;
        remove => DeviceStateChanged -= value;
    }

    event EventHandler IDeviceSession.Disconnected
    {
        add => StatusRefreshed += value;
        remove => StatusRefreshed -= value;
    }

    event EventHandler<DeviceStateEventArgs> IDeviceSession.ProgrammingStateChanged
    {
        add => KeyStatusChanged += value;
        remove => KeyStatusChanged -= value;
    }

    event EventHandler IDeviceSession.Synchronized
    {
        add => RequestFailed += value;
        remove => RequestFailed -= value;
    }

    /// <summary>
    /// SerialNumber and SoftwareVersion both read the configuration's PortState, the first one as
    /// text.
    /// </summary>
    string IDeviceSession.SerialNumber => GetConnectedKeyId().ToString();

    int IDeviceSession.SoftwareVersion => GetConnectedKeyId();

    string IDeviceSession.Model => GetKeySerial();

    string IDeviceSession.FirmwareName => GetKeyLabel();

    string IDeviceSession.PortName => GetDeviceIdText();

    int IDeviceSession.HardwareVersion => GetKeyIdOrDefault();

    string IDeviceSession.Description => GetNextIdText();

    bool IDeviceSession.IsOpen => IsKeyReady();

    bool IDeviceSession.IsPrepared => IsAuthorized();

    void IDeviceSession.RegisterDevice(Guid deviceId, string name) => SubmitKeyCommand(deviceId, name);

    /// <summary>
    /// The timeout argument reaches EnsureKeyState as keyId, so it is compared with
    /// ActiveSettings.PortState.
    /// </summary>
    void IDeviceSession.SetTimeout(int timeout) => EnsureKeyState(timeout);

    Task IDeviceSession.ConnectAsync() => LoadKeyDataAsync();

    ILabeled IDeviceSession.CreateLabel(string name, string text, int index) => CreateKeySession(name, text, index);

    /// <summary>
    /// The retry count is sent to the key as the fob assignment value through SetKeyValue.
    /// </summary>
    void IDeviceSession.SetRetryCount(int retryCount) => SetKeyValue(retryCount);

    bool IDeviceSession.IsConnected() => IsKeyAttached();

    bool IDeviceSession.IsReady() => IsKeyProgramming();

    bool IDeviceSession.IsBusy() => IsKeyEnabled();

    Task IDeviceSession.SynchronizeAsync() => SyncProgrammingResultsAsync();

    /// <summary>
    /// Disconnecting stops the session on a background thread and completes once StopSession has
    /// returned.
    /// </summary>
    Task IDeviceSession.DisconnectAsync() => RunInBackgroundAsync();
}
