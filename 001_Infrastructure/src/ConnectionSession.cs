/*
 * Wraps a FobController as an IAuthSession. It subscribes to the controller's record, status and
 * error callbacks, turns each incoming record into a PageCache and re-raises it as an event chosen
 * by the record's kind. A kind-16 record with a key id becomes CurrentMode after a short status
 * poll. Other records become PendingMode and are dispatched at once, or held in _lastPage while
 * IsEnabled is false. TryReset, IsReady and GetToken read CurrentMode and controller state, Start
 * refreshes PendingMode from session data, and status or error callbacks clear both modes and
 * raise the matching removal event.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Sydeto.P10if;
using JaldaTra.Domain.Common.Exceptions;

public class ConnectionSession : IAuthSession, IDisposable
{
    #region 字段

    private readonly ErrorTranslator _errorTranslator;
    /// <summary>
    /// Holds the most recent non-base record that arrived while IsEnabled was false. A later
    /// arrival overwrites it. It is replayed once after a base-key wait completes with IsActive
    /// set, and cleared on every other exit path.
    /// </summary>
    private PageCache _lastPage;
    /// <summary>
    /// Non-null only while WaitForKeyAsync is polling. OnStatusChanged and Dispose cancel it to
    /// abort that wait.
    /// </summary>
    private CancellationTokenSource _cancellation;

    #endregion

    #region 事件

    public event EventHandler<MessageEventArgs> ResultReceived;
    public event EventHandler<MessageEventArgs> JobUpdated;
    public event EventHandler Completed2;
    public event EventHandler<MessageEventArgs> Updated;
    public event EventHandler Reset;
    public event EventHandler<MessageEventArgs> StateChanged;
    public event EventHandler Connected;
    public event EventHandler<MessageEventArgs> DataReceived;
    public event EventHandler Disconnected;
    public event EventHandler<MessageEventArgs> ErrorOccurred;
    public event EventHandler Initialized;
    public event EventHandler<MessageEventArgs> ProgressChanged;
    public event EventHandler Completed;

    #endregion

    #region 属性

    /// <summary>
    /// Comes from Configuration.Parent and can be null, so callers such as CanRetry, Start and
    /// DeviceType check it before use.
    /// </summary>
    public FobController ActiveSettings => Configuration.Parent;

    public FobController Configuration { get; }

    /// <summary>
    /// The last record passed to RaiseKeyEvent. Start fills in more of its fields, and
    /// RaiseRemoved, OnStatusChanged and OnError clear it.
    /// </summary>
    public PageCache PendingMode { get; set; }

    /// <summary>
    /// Set only by WaitForKeyAsync to the kind-16 base record. TryReset, GetToken and GetTimeout
    /// depend on it, and OnStatusChanged clears it.
    /// </summary>
    public PageCache CurrentMode { get; set; }

    public ExportStatus CurrentSource => Configuration.Holder;

    public eFobType DeviceType => ActiveSettings?.GetFobType() ?? (eFobType)0;

    public bool IsActive { get; set; }

    public bool IsEnabled { get; set; }

    #endregion

    #region 构建函数

    /// <summary>
    /// Registers the three controller callbacks and starts the static UsbDeviceMonitor. Stop is
    /// what halts the monitor.
    /// </summary>
    public ConnectionSession (FobController connection, ErrorTranslator errorTranslator)
    {
        Configuration = connection;
        _errorTranslator = errorTranslator;

        Configuration.AddErrorHandler(new EventSourceBase.ChangedHandler3(OnRecordReceived));
        Configuration.AddResized(new EventSourceBase.ClearedHandler(OnStatusChanged));
        Configuration.AddLoaded(new EventSourceBase.DataNak(OnError));
        UsbDeviceMonitor.Start();
    }
    #endregion

    #region 方法

    /// <summary>
    /// Detaches the same three callbacks from the given controller. Dispose calls it with
    /// Configuration before disposing that controller.
    /// </summary>
    public void BindConnection (FobController connection)
    {
        connection.RemoveErrorHandler(new EventSourceBase.ChangedHandler3(OnRecordReceived));
        connection.RemoveResized(new EventSourceBase.ClearedHandler(OnStatusChanged));
        connection.RemoveLoaded(new EventSourceBase.DataNak(OnError));
    }

    /// <summary>
    /// Runs SendFobAssignment on a worker task and returns its value on success. On an error it
    /// builds a message of the form code, separator, text, where the text is the translated code or
    /// the raw error message if the translation is empty. The error source, wrapped in separators,
    /// is appended when present.
    /// </summary>
    public async Task<string> ReadValueAsync (string query, int limit)
    {
        try
        {
            var result = await Task.Factory.StartNew(() => Configuration.SendFobAssignment(query, limit));

            if (!result.HasError())
            {
                return result.Value;
            }

            var translated = _errorTranslator.TranslateCode(result.Error.Code.ToString());
            var text = string.IsNullOrEmpty(translated) ? result.Error.Message : translated;
            var separator = EnabledGate.DecodeString("", 15, "FISHT83V4BZE4H36D0HMCJOK5VQOCZD7H890DKH2WY20JMMYLNWRS");
            var message = $"{result.Error.Code.ToString()}{separator}{text}";

            if (!string.IsNullOrEmpty(result.Error.Source))
            {
                message = message + separator + result.Error.Source + separator;
            }

            throw new ProgrammingException(message);
        }
        catch (ProgrammingException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Any other failure, including one from the worker task, is wrapped with its full
            // ToString text.
            throw new ProgrammingException(ex.ToString());
        }
    }

    public bool IsReady ()
    {
        if (!TryReset(false))
        {
            return false;
        }

        var source = CurrentSource;
        // Subtracting 130 and comparing as unsigned accepts only 130 and 131. For example, 129
        // becomes uint.MaxValue, 130 becomes 0, 131 becomes 1 and 132 becomes 2.
        return (uint)((int)source - 130) <= 1u;
    }

    /// <summary>
    /// Returns CurrentMode.Age as text. It returns an empty string when TryReset fails, and with
    /// checkSource true that also requires CurrentSource to be 134.
    /// </summary>
    public string GetToken (bool checkSource = true)
    {
        if (!TryReset(checkSource))
        {
            return string.Empty;
        }

        if (CurrentMode != null)
        {
            return CurrentMode.Age.ToString();
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns CurrentMode.Generation, or null when TryReset(false) fails.
    /// </summary>
    public int? GetTimeout ()
    {
        if (!TryReset(false))
        {
            return null;
        }

        return CurrentMode?.Generation;
    }

    public bool IsConnected ()
    {
        var result = Configuration.ProcessFobSession();

        // Both operands are evaluated because the operator is non-short-circuit. An error result
        // or an empty value counts as not connected.
        if (result.HasError() | result.Value == "")
        {
            return false;
        }

        var value = result.Value;

        // A null value or one of 28 characters or fewer still reports connected, but no worker is
        // started.
        if (value == null || value.Length <= 28)
        {
            return true;
        }

        Configuration.StartWorker(this, ColumnKind.Column54, value.Substring(0, value.Length));
        return true;
    }

    public RecordParser CreateRequest ()
    {
        // Kind is forced to 0 only for the BuildFramedRequest call and restored right after,
        // before the error check.
        var previousType = Configuration.GetFobType();
        Configuration.Kind = (eFobType)0;

        var result = Configuration.BuildFramedRequest(EnabledGate.DecodeString("", 0, "VHY51PTEKQV82U2WGE1MXNPYPN0G3UVBWEM9VZ84FSQWXCS35O"), EnabledGate.DecodeString("", 0, "VHY51PTEKQV82U2WGE1MXNPYPN0G3UVBWEM9VZ84FSQWXCS35O"), 10, false);

        Configuration.Kind = previousType;

        if (result.HasError())
        {
            throw new Exception(result.Error.Message);
        }

        return new RecordParser(result.Value, 2, Configuration.GetVersion2());
    }

    /// <summary>
    /// True only when the controller is connected and CurrentMode is a kind-16 record. When
    /// checkSource is true, CurrentSource must also be 134.
    /// </summary>
    public bool TryReset (bool checkSource = true)
    {
        if (!Configuration.IsConnected())
        {
            return false;
        }

        var current = CurrentMode;

        if (current == null)
        {
            return false;
        }

        if (current.Kind != (eFobType)16)
        {
            return false;
        }

        if (!checkSource)
        {
            return true;
        }

        return (int)CurrentSource == 134;
    }

    /// <summary>
    /// True only when the parent settings exist and report kind 16.
    /// </summary>
    public bool CanRetry ()
    {
        var settings = ActiveSettings;

        if (settings == null)
        {
            return false;
        }

        return settings.GetFobType() == (eFobType)16;
    }

    /// <summary>
    /// When CanRetry is false, no request is sent. Instead it returns a result carrying error code
    /// -999999 and, as its message, the same decoded string that would have been sent as the query.
    /// </summary>
    public ValueErrorScope<string> GetItems ()
    {
        if (CanRetry())
        {
            return Configuration.SendFobAssignment(EnabledGate.DecodeString("", 11, "M9N04AWY62ZYXW8UGCDRZZTK2MOOK0NB1NUT67U6B9WW3Z0WXCCMXD9"), 16);
        }

        var result = new ValueErrorScope<string>();
        var builder = new ErrorInfo();
        builder.Code = -999999;
        builder.Message = EnabledGate.DecodeString("", 11, "M9N04AWY62ZYXW8UGCDRZZTK2MOOK0NB1NUT67U6B9WW3Z0WXCCMXD9");
        result.Error = builder;
        return result;
    }

    public bool HasPending ()
    {
        var canRetry = CanRetry();

        if (!canRetry)
        {
            return false;
        }

        // Holder is read through a null-conditional, so missing settings yield no value and the
        // method returns false.
        var source = ActiveSettings?.Holder;

        if (!source.HasValue)
        {
            return false;
        }

        // The same unsigned range check as IsReady, accepting only Holder values 130 and 131.
        return (uint)((int)source.Value - 130) <= 1u;
    }

    /// <summary>
    /// Reads PendingMode.Size, the serial number parsed from hex, or null when nothing is pending.
    /// </summary>
    public int? GetRetryCount ()
    {
        return PendingMode?.Size;
    }

    public int? GetMaxRetries ()
    {
        return PendingMode?.Generation;
    }

    /// <summary>
    /// Re-reads session data and copies the parent settings into PendingMode. It does nothing when
    /// the settings or PendingMode are absent, or when the data is 24 characters or fewer.
    /// </summary>
    public void Start ()
    {
        if (ActiveSettings == null)
        {
            return;
        }

        var result = ActiveSettings.ProcessFobSession();

        // For one specific error message, it runs the controller's own session call and then
        // retries through the parent. If the parent has gone, it raises the removal event instead,
        // and the error result then makes the method return.
        if (result.HasError() && result.Error.Message == EnabledGate.DecodeString("", 13, "FDSBDUAGDDH7MRWMECNSG9S3T7TJVSU0D6BC49XP0NPL5RUU3NZ3OT"))
        {
            Configuration.ProcessFobSession();

            if (ActiveSettings != null)
            {
                result = ActiveSettings.ProcessFobSession();
            }
            else
            {
                RaiseRemoved();
            }
        }

        if (result.HasError())
        {
            return;
        }

        var data = result.Value;

        if (data == null || data.Length <= 24)
        {
            return;
        }

        if (PendingMode == null)
        {
            return;
        }

        PendingMode.Path = ActiveSettings.Description;
        PendingMode.Kind = ActiveSettings.GetFobType();
        PendingMode.Size = ParseHex(ActiveSettings.GetSerial());
        PendingMode.Page = ActiveSettings.Holder;
        PendingMode.IsPinned = ActiveSettings.IsActive;
        PendingMode.Limit = ActiveSettings.GetFlags();
        PendingMode.Key = ActiveSettings.GetLabel();
        PendingMode.Priority = ActiveSettings.Total;
        PendingMode.Capacity = ActiveSettings.Width;
        PendingMode.Slots = ActiveSettings.Level;
        PendingMode.Age = ActiveSettings.PortState;
        // The payload is the data after its first 24 characters. Its fields are fixed-width
        // 4-character hex numbers.
        var payload = data.Substring(24);

        if (payload.Length < 64)
        {
            return;
        }

        // Characters 56 to 59 of the payload, such as "00FF", give Offset 255. Unlike ParseHex,
        // these conversions are unguarded, so a non-hex field throws out of Start.
        PendingMode.Offset = Convert.ToInt32(payload.Substring(56, 4), 16);

        var kind = ActiveSettings.GetFobType();

        // These five kinds are the same group that RaiseKeyEvent sends to JobUpdated. They get
        // Version 0 instead of reading characters 60 to 63.
        if (kind == (eFobType)26 || kind == (eFobType)38 || kind == (eFobType)40 || kind == (eFobType)43 || kind == (eFobType)44)
        {
            PendingMode.Version = 0;
        }
        else
        {
            PendingMode.Version = Convert.ToInt32(payload.Substring(60, 4), 16);
        }

        // Hits and Misses come from characters 88 to 95, so they are set only when the payload
        // holds at least 96 characters.
        if (payload.Length < 96)
        {
            return;
        }

        PendingMode.Hits = Convert.ToInt32(payload.Substring(88, 4), 16);
        PendingMode.Misses = Convert.ToInt32(payload.Substring(92, 4), 16);
    }

    public void Stop ()
    {
        UsbDeviceMonitor.Stop();
    }

    /// <summary>
    /// Detaches the callbacks first, then aborts any pending key wait, then disposes the
    /// controller.
    /// </summary>
    public void Dispose ()
    {
        BindConnection(Configuration);
        _cancellation?.Cancel();
        Configuration.Dispose();
    }

    protected virtual void OnRefreshed (PageCache page)
    {
        StateChanged?.Invoke(this, new MessageEventArgs(page));
    }

    protected virtual void OnConnected ()
    {
        Connected?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnFailed (PageCache page)
    {
        ErrorOccurred?.Invoke(this, new MessageEventArgs(page));
    }

    protected virtual void OnPaused ()
    {
        Initialized?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnResultReceived (PageCache page)
    {
        ResultReceived?.Invoke(this, new MessageEventArgs(page));
    }

    protected virtual void OnRetrying (PageCache page)
    {
        ProgressChanged?.Invoke(this, new MessageEventArgs(page));
    }

    protected virtual void OnTimeout ()
    {
        Completed?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnJobUpdated (PageCache page)
    {
        JobUpdated?.Invoke(this, new MessageEventArgs(page));
    }

    protected virtual void OnCompleted ()
    {
        Completed2?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnStateChanged (PageCache page)
    {
        Updated?.Invoke(this, new MessageEventArgs(page));
    }

    protected virtual void OnStopped ()
    {
        Reset?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnMessageReceived (PageCache page)
    {
        DataReceived?.Invoke(this, new MessageEventArgs(page));
    }

    protected virtual void OnDisconnected ()
    {
        Disconnected?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs as an async void callback. It builds a PageCache from the record, with Key turned from
    /// hex into decimal text (for example "1F" becomes "31", and an unparsable value becomes empty)
    /// and Size parsed through ParseHex.
    /// </summary>
    private async void OnRecordReceived (string keyId, int age, int slots, eFobType kind, ExportStatus source, bool isPinned, int generation, string description, int reserved1, int reserved2, int reserved3, int capacity, int reserved4, int reserved5, eFobType secondaryKind, int offset, int version, string path, DateTime timestamp, int priority, int hits, int misses, int limit, string sizeHex, string keyHex, string extraText1, string extraText2)
    {
        var page = new PageCache
        {
            Kind = kind,
            Age = age,
            Generation = generation,
            Slots = slots,
            Capacity = capacity,
            Path = path,
            Version = version,
            Priority = priority,
            Hits = hits,
            Misses = misses,
            Offset = offset,
            IsPinned = isPinned,
            Limit = limit
        };

        page.Key = long.TryParse(keyHex, NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat, out var number)
            ? number.ToString()
            : string.Empty;
        page.Page = source;
        page.Size = ParseHex(sizeHex);

        // A base record is never dispatched itself. It only becomes CurrentMode, and afterward the
        // buffered record, if any, is replayed.
        if (IsBaseKey(keyId, kind))
        {
            if (!await WaitForKeyAsync(page))
            {
                _lastPage = null;
                return;
            }

            // Polls every 100 ms with no time limit until some caller sets IsEnabled.
            while (!IsEnabled)
            {
                await Task.Delay(100);
            }

            if (!IsActive)
            {
                _lastPage = null;
                return;
            }

            if (_lastPage != null)
            {
                RaiseKeyEvent(_lastPage);
                _lastPage = null;
            }

            return;
        }

        // While the session is not enabled, only the latest record is kept, and it is sent after
        // the next base-key wait.
        if (!IsEnabled)
        {
            _lastPage = page;
            return;
        }

        if (IsActive)
        {
            RaiseKeyEvent(page);
        }
    }

    /// <summary>
    /// Maps kinds to events: 16 to DataReceived, 17 and 46 to ProgressChanged, 19, 45 and 48 to
    /// ErrorOccurred, 21 to Updated, 26, 38, 40, 43 and 44 to JobUpdated, and 39 to ResultReceived.
    /// Any other kind becomes PendingMode without raising an event.
    /// </summary>
    private void RaiseKeyEvent (PageCache page)
    {
        PendingMode = page;

        switch (PendingMode.Kind)
        {
            case (eFobType)16:
                OnMessageReceived(page);
                return;
            case (eFobType)17:
            case (eFobType)46:
                OnRetrying(page);
                return;
            case (eFobType)19:
            case (eFobType)45:
            case (eFobType)48:
                OnFailed(page);
                return;
            case (eFobType)21:
                OnStateChanged(page);
                return;
            case (eFobType)26:
            case (eFobType)38:
            case (eFobType)40:
            case (eFobType)43:
            case (eFobType)44:
                OnJobUpdated(page);
                return;
            case (eFobType)39:
                OnResultReceived(page);
                return;
        }
    }

    /// <summary>
    /// Clears both flags, then polls BuildStatusPacket up to five times, 100 ms apart, stopping
    /// early once there is no error and the controller is running. Running out of attempts still
    /// sets CurrentMode and returns true. Only cancellation returns false.
    /// </summary>
    private async Task<bool> WaitForKeyAsync (PageCache page)
    {
        IsActive = false;
        IsEnabled = false;
        var cancellation = new CancellationTokenSource();
        _cancellation = cancellation;
        var token = cancellation.Token;

        try
        {
            var attempts = 0;

            while (attempts < 5)
            {
                var result = Configuration.BuildStatusPacket();

                if (token.IsCancellationRequested)
                {
                    break;
                }

                if (!result.HasError() && Configuration.GetIsRunning())
                {
                    break;
                }

                // A cancel during this delay throws OperationCanceledException, which is caught
                // below and gives false.
                await Task.Delay(100, token).ConfigureAwait(true);
                attempts++;
            }

            if (token.IsCancellationRequested)
            {
                return false;
            }

            CurrentMode = page;
            OnRefreshed(page);
            return true;
        }
        catch (OperationCanceledException)
        {
            return false;
        }
        finally
        {
            // Cleared before disposal so that a later cancel from OnStatusChanged or Dispose does
            // not reach a disposed source.
            _cancellation = null;
            cancellation.Dispose();
        }
    }

    private bool IsBaseKey (string keyId, eFobType kind)
    {
        if (string.IsNullOrEmpty(keyId))
        {
            return false;
        }

        return kind == (eFobType)16;
    }

    /// <summary>
    /// Aborts any key wait, resets both flags and CurrentMode, then raises the removal event for
    /// PendingMode and drops both pending records.
    /// </summary>
    private void OnStatusChanged (object reason)
    {
        _cancellation?.Cancel();

        IsActive = false;
        IsEnabled = false;
        CurrentMode = null;

        Connected?.Invoke(this, EventArgs.Empty);

        RaiseRemoved();
        PendingMode = null;
        _lastPage = null;
    }

    /// <summary>
    /// Raises the removal event for the pending record and drops any buffered one, but leaves
    /// CurrentMode and the flags as they are.
    /// </summary>
    private void OnError ()
    {
        RaiseRemoved();
        PendingMode = null;
        _lastPage = null;
    }

    /// <summary>
    /// Returns 0 for blank or unparsable text. Convert.ToInt32 with base 16 reads "1A" as 26 and
    /// "FFFFFFFF" as -1.
    /// </summary>
    private int ParseHex (string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return 0;
        }

        int result;

        try
        {
            result = Convert.ToInt32(value, 16);
        }
        catch (Exception)
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Mirrors RaiseKeyEvent: 16 to Disconnected, 17 and 46 to Completed, 19, 45 and 48 to
    /// Initialized, 21 to Reset, and the job group to Completed2. Kind 39 has no removal event.
    /// PendingMode is cleared in every case.
    /// </summary>
    private void RaiseRemoved ()
    {
        var pending = PendingMode;

        if (pending != null)
        {
            switch (pending.Kind)
            {
                case (eFobType)16:
                    OnDisconnected();
                    break;
                case (eFobType)17:
                case (eFobType)46:
                    OnTimeout();
                    break;
                case (eFobType)19:
                case (eFobType)45:
                case (eFobType)48:
                    OnPaused();
                    break;
                case (eFobType)21:
                    OnStopped();
                    break;
                case (eFobType)26:
                case (eFobType)38:
                case (eFobType)40:
                case (eFobType)43:
                case (eFobType)44:
                    OnCompleted();
                    break;
            }
        }

        PendingMode = null;
    }
    #endregion
}
