/*
 * Declares the contract for an auth session. It has ten events, some carrying MessageEventArgs,
 * plus mode and settings properties that are readable and in part writable. It also has state and
 * retry queries, request creation, an async keyed read with a timeout, and Start and Stop.
 */
using System;
using System.Threading.Tasks;
using Sydeto.P10if;

public interface IAuthSession
{
    event EventHandler<MessageEventArgs> StateChanged;
    event EventHandler Connected;
    event EventHandler<MessageEventArgs> DataReceived;
    event EventHandler Disconnected;
    event EventHandler<MessageEventArgs> ErrorOccurred;
    event EventHandler Initialized;
    event EventHandler<MessageEventArgs> ProgressChanged;
    event EventHandler Completed;
    event EventHandler<MessageEventArgs> Updated;
    event EventHandler Reset;

    PageCache CurrentMode { get; set; }
    FobController Configuration { get; }
    bool IsActive { get; set; }
    bool IsEnabled { get; set; }
    FobController ActiveSettings { get; }
    PageCache PendingMode { get; set; }
    ExportStatus CurrentSource { get; }
    eFobType DeviceType { get; }

    bool IsReady();
    /// <summary>
    /// Callers that omit the argument pass true, here and in TryReset.
    /// </summary>
    string GetToken(bool forceRefresh = true);
    /// <summary>
    /// These nullable int results let an implementation report no value instead of a number.
    /// </summary>
    int? GetTimeout();
    bool IsConnected();
    bool TryReset(bool force = true);
    bool CanRetry();
    RecordParser CreateRequest();
    Task<string> ReadValueAsync(string key, int timeout);
    ValueErrorScope<string> GetItems();
    bool HasPending();
    int? GetRetryCount();
    int? GetMaxRetries();
    void Start();
    void Stop();
}
