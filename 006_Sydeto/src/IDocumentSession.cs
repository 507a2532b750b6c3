using System;
using System.Collections;
using Sydeto.P10if;

/// <summary>
/// Getters and setters here are plain methods such as get_Store, not properties, so implementers
/// must write them as methods.
/// </summary>
public interface IDocumentSession
{
    /// <summary>
    /// position is passed by ref, so the implementation may move it; reuse the same variable when
    /// parsing further in the same text.
    /// </summary>
    ValueErrorScope<string> ParseLinesFrom(string text, ref int position);

    void AddUpdated(EventSourceBase.ChangedHandler handler);

    void RemoveUpdated(EventSourceBase.ChangedHandler handler);

    ValueErrorScope<string> GetStringUnsupported();

    ValueErrorScope<string> GetStringFromKey(string key);

    ValueErrorScope<string> ReadStringSummary();

    void AddLoadHandler(EventSourceBase.CancelHandler handler);

    void RemoveLoadHandler(EventSourceBase.CancelHandler handler);

    void AddSelected(EventSourceBase.ChangedHandler2 handler);

    void RemoveSelected(EventSourceBase.ChangedHandler2 handler);

    void AddFailed(EventSourceBase.ExpiredHandler handler);

    void RemoveFailed(EventSourceBase.ExpiredHandler handler);

    /// <summary>
    /// GetIsRunning and SetIsRunning form a plain get and set pair with no wrapper; the setter
    /// returns nothing.
    /// </summary>
    bool GetIsRunning();

    void SetIsRunning(bool value);

    ValueErrorScope<string> ReadStringAt(string key, int index);

    ValueErrorScope<string> ReadStringByKey(string key);

    ValueErrorScope<string> ReadStringCurrent();

    ValueErrorScope<bool> IsSupported();

    /// <summary>
    /// wait defaults to false; defaults declared on this interface apply to calls made through it,
    /// even if an implementation declares others.
    /// </summary>
    ValueErrorScope<string> SendRequest(FobController controller, string data, int timeout, bool wait = false);

    /// <summary>
    /// Unlike SendRequest this takes a retry count; wait again defaults to false.
    /// </summary>
    ValueErrorScope<string> SendCommand(FobController controller, string data, int timeout, int retries, bool wait = false);

    /// <summary>
    /// This type does not extend IDisposable, so a using statement cannot take it; callers must
    /// call Dispose themselves.
    /// </summary>
    void Dispose();

    void AddChangeListener(EventSourceBase.ChangeHandler3 handler);

    void RemoveChangeListener(EventSourceBase.ChangeHandler3 handler);

    void AddProgressUpdated(EventSourceBase.ChangedHandler4 handler);

    void RemoveProgressUpdated(EventSourceBase.ChangedHandler4 handler);

    void AddCompleted(EventSourceBase.CompletedHandler2 handler);

    void RemoveCompleted(EventSourceBase.CompletedHandler2 handler);

    void AddScrolled(EventSourceBase.LoadedHandler handler);

    void RemoveScrolled(EventSourceBase.LoadedHandler handler);

    ValueErrorScope<bool> IsOpen();

    ValueErrorScope<bool> CanAccess(int id);

    void AddStateHandler(EventSourceBase.MessageHandler handler);

    void RemoveStateHandler(EventSourceBase.MessageHandler handler);

    ValueErrorScope<bool> HasEntries();

    ValueErrorScope<bool> GetStatusResult();

    ValueErrorScope<bool> IsReady();

    bool IsConnected();

    bool CanRetry();

    ValueErrorScope<bool> TryRemoveEntry(LookupMode mode);

    void AddRecordReceived(EventSourceBase.RecordReceivedHandler handler);

    void RemoveRecordReceived(EventSourceBase.RecordReceivedHandler handler);

    void AddClosed(EventSourceBase.ClosingHandler handler);

    void RemoveClosed(EventSourceBase.ClosingHandler handler);

    void AddLoading(EventSourceBase.LoadingHandler handler);

    void RemoveLoading(EventSourceBase.LoadingHandler handler);

    void AddOpened(EventSourceBase.CacheConfig handler);

    void RemoveOpened(EventSourceBase.CacheConfig handler);

    ValueErrorScope<string> ReadStringBlock(int block);

    ValueErrorScope<string> ReadStringChunk(int chunk);

    void AddReset(EventSourceBase.DisposedHandler handler);

    void RemoveReset(EventSourceBase.DisposedHandler handler);

    ValueErrorScope<string> ReadStringSlot(int slot);

    void AddResetHandler(EventSourceBase.ChannelRequest handler);

    void RemoveResetHandler(EventSourceBase.ChannelRequest handler);

    ValueErrorScope<string> ReadStringTagged(int id, string tag);

    ValueErrorScope<string> ReadStringSized(int size, string tag, bool flag);

    /// <summary>
    /// RemoveStatusHandler is the only removal taking ErrorHandler, so it pairs with this method
    /// despite the name.
    /// </summary>
    void AddTick(EventSourceBase.ErrorHandler handler);

    void RemoveStatusHandler(EventSourceBase.ErrorHandler handler);

    ValueErrorScope<string> GetStringFromNothing();

    ValueErrorScope<string> GetStringFromLabel(string label);

    ValueErrorScope<string> ReadStringDetail();

    ValueErrorScope<string> GetStringFromIntAndFlag(int id, bool flag);

    void AddResultHandler(EventSourceBase.CompletedHandler handler);

    void RemoveResultHandler(EventSourceBase.CompletedHandler handler);

    /// <summary>
    /// AddCloseHandler is overloaded by delegate type; a lambda that fits both CloseHandler and
    /// CancelledHandler needs an explicit delegate to pick one.
    /// </summary>
    void AddCloseHandler(EventSourceBase.CloseHandler handler);

    void RemoveCloseHandler(EventSourceBase.CloseHandler handler);

    void AddOpenHandler(EventSourceBase.ResultHandler handler);

    void RemoveOpenHandler(EventSourceBase.ResultHandler handler);

    RecordCache get_Store();

    void set_Store(RecordCache value);

    void AddStartHandler(EventSourceBase.StartedHandler handler);

    void RemoveStartHandler(EventSourceBase.StartedHandler handler);

    void AddStopHandler(EventSourceBase.CloseHandler2 handler);

    void RemoveStopHandler(EventSourceBase.CloseHandler2 handler);

    ValueErrorScope<string> GetStringFromIndex(int index, string key);

    void AddUpdateHandler(EventSourceBase.CompleteHandler handler);

    void RemoveUpdateHandler(EventSourceBase.CompleteHandler handler);

    void AddDataHandler(EventSourceBase.ClosedHandler2 handler);

    void RemoveDataHandler(EventSourceBase.ClosedHandler2 handler);

    /// <summary>
    /// AddErrorHandler has three overloads by delegate type; pass a typed delegate when a lambda
    /// would match more than one.
    /// </summary>
    void AddErrorHandler(EventSourceBase.StateChangedHandler handler);

    void RemoveErrorHandler(EventSourceBase.StateChangedHandler handler);

    ValueErrorScope<string> ReadStringLatest();

    ValueErrorScope<bool> IsEnabled();

    ValueErrorScope<bool> IsConnected3();

    ValueErrorScope<bool> CheckAvailable();

    ValueErrorScope<string> ReadStringOptional(string key, string fallback = "");

    ValueErrorScope<string> GetStringFromPath(string path);

    ValueErrorScope<string> ReadStringFromPath(string path);

    ValueErrorScope<string> ReadStringBetween(string start, string end);

    int get_Priority();

    Action<string> get_Logger();

    void set_Logger(Action<string> value);

    /// <summary>
    /// set_Kind is the only setter taking eFobType.
    /// </summary>
    eFobType GetFobType();

    void set_Kind(eFobType value);

    int get_Level();

    void set_Level(int value);

    ExportStatus get_Holder();

    void set_Holder(ExportStatus value);

    string get_DeviceId();

    void set_DeviceId(string value);

    string get_Text();

    void set_Text(string value);

    int GetVersion2();

    void SetVersion(int value);

    int get_PortState();

    void set_PortState(int value);

    string GetTag();

    void SetTag(string value);

    bool get_IsActive();

    void set_IsActive(bool value);

    string GetData();

    void SetData(string value);

    string GetLabel();

    void SetLabel(string value);

    /// <summary>
    /// Parent has the same type as the session, so sessions can be chained.
    /// </summary>
    IDocumentSession get_Parent();

    void set_Parent(IDocumentSession value);

    int GetFlags();

    void SetFlags(int value);

    int get_Total();

    void set_Total(int value);

    /// <summary>
    /// Attempt count, width, revision, priority and description have getters only, so they are
    /// read-only through this interface.
    /// </summary>
    int GetAttemptCount();

    int get_Width();

    int get_Revision();

    string GetSerial();

    void SetSerial(string value);

    string get_Description();

    bool HasSession();

    ValueErrorScope<string> GetStringFromState();

    /// <summary>
    /// Each Guid overload takes two Guids side by side; swapping first and second still compiles,
    /// so keep argument order.
    /// </summary>
    ValueErrorScope<string> ReadStringByGuids(int id, Guid first, Guid second, string text);

    ValueErrorScope<string> GetStringFromIntAndStrings(int id, string first, string second, string third);

    /// <summary>
    /// Four strings in a row: the compiler cannot catch a swapped order, so name arguments when
    /// calling.
    /// </summary>
    ValueErrorScope<string> GetStringFromFourStrings(string first, string second, string third, string fourth);

    ValueErrorScope<string> GetStringFromStringAndGuids(string key, Guid first, Guid second, string text);

    ValueErrorScope<string> GetStringFromIntAndGuids(int id, Guid first, Guid second, string text);

    ValueErrorScope<string> GetStringFromIntAndTexts(int id, string first, string second, string third);

    ValueErrorScope<string> GetStringFromTexts(string first, string second, string third, string fourth);

    ValueErrorScope<string> GetStringFromTextAndGuids(string key, Guid first, Guid second, string text);

    ValueErrorScope<string> GetStringFromIntWithGuids(int id, Guid first, Guid second, string text);

    ValueErrorScope<string> GetStringFromIntWithTexts(int id, string first, string second, string third);

    ValueErrorScope<string> GetStringFromTextList(string first, string second, string third, string fourth);

    ValueErrorScope<string> GetStringFromTextWithGuids(string key, Guid first, Guid second, string text);

    void AddSaved(EventSourceBase.SavedHandler handler);

    void RemoveSaved(EventSourceBase.SavedHandler handler);

    void AddClosedHandler(EventSourceBase.ClosedHandler3 handler);

    void RemoveClosedHandler(EventSourceBase.ClosedHandler3 handler);

    ValueErrorScope<string> ReadStringNamed(string name);

    ValueErrorScope<string> ReadStringSource(string source);

    ValueErrorScope<string> GetStringFromStatus();

    void AddErrorHandler(EventSourceBase.ConfigRequest handler);

    void RemoveErrorHandler(EventSourceBase.ConfigRequest handler);

    void AddProgressHandler(EventSourceBase.ConfigReply handler);

    void RemoveProgressHandler(EventSourceBase.ConfigReply handler);

    void AddCompleteHandler(EventSourceBase.BaudRequest handler);

    void RemoveCompleteHandler(EventSourceBase.BaudRequest handler);

    void AddActivated(EventSourceBase.ActivatedHandler handler);

    void RemoveActivated(EventSourceBase.ActivatedHandler handler);

    void AddMessageHandler(EventSourceBase.LoadState handler);

    void RemoveMessageHandler(EventSourceBase.LoadState handler);

    ValueErrorScope<string> GetStringFromText(string text);

    ValueErrorScope<CardResponse> BuildDefaultResult(bool flag);

    /// <summary>
    /// state is typed object, so the compiler checks nothing passed through it.
    /// </summary>
    void StartWorker(object state, ColumnKind kind, string text);

    ValueErrorScope<RecordCache> WrapStore();

    ValueErrorScope<string[]> GetStringArrayFromText(string text);

    ValueErrorScope<RecordParser> OpenEntry(string path);

    ValueErrorScope<string> GetStringFromTextKey(string key);

    ValueErrorScope<string> ExtractKey();

    ValueErrorScope<string> GetStringFromName(string name);

    ValueErrorScope<string> ReadStringNext();

    ValueErrorScope<string> ReadStringLast();

    ValueErrorScope<string> BuildFramedRequest(string command, string data, int timeout, bool wait = false);

    /// <summary>
    /// ArrayList holds object, so element types are not checked at compile time; the result carries
    /// no value.
    /// </summary>
    DefaultErrorScope WriteDaylightChanges(ArrayList changes);

    ValueErrorScope<string> ResolveStringQuad(int first, int second, int third, int fourth);

    ValueErrorScope<string> ReadStringOffset(int first, int second, int third);

    ValueErrorScope<string> ReadStringPair(int first, int second);

    /// <summary>
    /// The third argument is a length counted from start, not an end position.
    /// </summary>
    ValueErrorScope<string> ReadStringRange(string key, int start, int length);

    ValueErrorScope<string> ReadStringWithIndex(string key, int index);

    ValueErrorScope<string> RegisterByGuid(Guid id);

    ValueErrorScope<string> Register(string name);

    ValueErrorScope<string> ReadStringFlag(bool flag);

    void AddBufferRequest(EventSourceBase.BufferRequest handler);

    void RemoveBufferRequest(EventSourceBase.BufferRequest handler);

    void AddCallback(EventSourceBase.Callback handler);

    void RemoveCallback(EventSourceBase.Callback handler);

    void AddBufferReply(EventSourceBase.BufferReply handler);

    void RemoveBufferReply(EventSourceBase.BufferReply handler);

    void AddBufferStatus(EventSourceBase.BufferStatus handler);

    void RemoveBufferStatus(EventSourceBase.BufferStatus handler);

    ValueErrorScope<bool> GetBoolFromNothing();

    void AddClosing(EventSourceBase.CacheClock handler);

    void RemoveClosing(EventSourceBase.CacheClock handler);

    ValueErrorScope<string> BuildDeviceInfoRequest(LookupMode mode);

    void AddCloseHandler(EventSourceBase.CancelledHandler handler);

    void RemoveCloseHandler(EventSourceBase.CancelledHandler handler);

    void AddItemAdded(EventSourceBase.ChecksumReply handler);

    void RemoveItemAdded(EventSourceBase.ChecksumReply handler);

    void AddStatusChanged(EventSourceBase.FailedHandler handler);

    void RemoveStatusChanged(EventSourceBase.FailedHandler handler);

    void AddValidated(EventSourceBase.ChecksumRequest handler);

    void RemoveValidated(EventSourceBase.ChecksumRequest handler);

    void AddErrorRaised(EventSourceBase.ChangeHandler2 handler);

    void RemoveErrorRaised(EventSourceBase.ChangeHandler2 handler);

    void AddErrorHandler(EventSourceBase.ChangedHandler3 handler);

    void RemoveErrorHandler(EventSourceBase.ChangedHandler3 handler);

    void AddResized(EventSourceBase.ClearedHandler handler);

    void RemoveResized(EventSourceBase.ClearedHandler handler);

    void AddLoaded(EventSourceBase.DataNak handler);

    void RemoveLoaded(EventSourceBase.DataNak handler);

    ValueErrorScope<string> ReadStringDefault();

    ValueErrorScope<string> ReadStringByName(string name);

    ValueErrorScope<string> ReadStringNoArgs();

    ValueErrorScope<string> ReadStringFlagged(bool flag, string key);

    bool PassThrough(bool value);

    ValueErrorScope<bool> GetBoolUnsupported();

    ValueErrorScope<bool> CheckPair(int first, int second);

    string FormatValue(string text, long number, int width);

    ValueErrorScope<PortBase.PortKind> ParsePortKind(string text);

    ValueErrorScope<PortBase> ParseDocument(string text);

    ValueErrorScope<PortBase> ParsePort(string text);

    ValueErrorScope<string> TrimPacketHeader(int offset, int length);

    ValueErrorScope<string> ReadStringByKeys(int id, string first, string second);

    ValueErrorScope<string> ReadStringByCode(int code);

    ValueErrorScope<string> ProcessFobSession();

    ValueErrorScope<string> SendFobAssignment(string fob, int slot);

    ValueErrorScope<string> BuildAuthToken();

    ValueErrorScope<string> EncodeKey(string key);

    /// <summary>
    /// The last five parameters are optional; optional is int?, so leaving it null differs from
    /// passing 0. Name arguments to set a later one alone.
    /// </summary>
    ValueErrorScope<string> BuildAddressedPacket(byte command, byte subCommand, string address, long number, int first, int second, int third, string text1, string text2, string text3, short flags = 0, string text4 = "", string text5 = "", int extra = 0, int? optional = null);

    /// <summary>
    /// Every parameter is required here, including four shorts and a flag that sit side by side and
    /// are easy to swap.
    /// </summary>
    ValueErrorScope<string> BuildExtendedPacket(byte command, byte subCommand, string address, long number, int first, int second, int third, string text1, string text2, short value1, short value2, short value3, short value4, bool flag);

    ValueErrorScope<string> BuildHexKey(ValidationLevel level, int length);

    ValueErrorScope<string> SendConfigBlock(string first, string second, string third, string fourth, string fifth, string sixth = "");

    ValueErrorScope<string> SendLockCommand(string command);

    ValueErrorScope<string> ReadActivation();
}
