using System;
using System.Collections;
using System.Threading;

/// <summary>
/// PageLoader's fields, which no piece of the class declared; each type is the one its users
/// read it as.
/// </summary>
public partial class PageLoader : EventSourceBase, IDisposable
{
    private EventSourceBase.ClosingHandler closingHandlers;

    private EventSourceBase.ChangedHandler itemUpdatedHandlers;

    private EventSourceBase.CancelHandler timedOutHandlers;

    private EventSourceBase.ChecksumRequest validatedHandlers;

    private EventSourceBase.ChecksumReply validatingHandlers;

    private EventSourceBase.FailedHandler statusChangedHandlers;

    private EventSourceBase.ChangeHandler2 raisedErrorHandlers;

    private EventSourceBase.ChangedHandler4 progressUpdatedHandlers;

    private EventSourceBase.RecordReceivedHandler recordReceivedHandlers;

    private DeviceFrameArgs backend;

    private EventSourceBase.Callback callback;

    private EventSourceBase.CancelledHandler cancelled;

    private EventSourceBase.CompletedHandler2 cardInfo;

    private EventSourceBase.ChangeHandler3 cardState;

    private EventSourceBase.BytesHandler catalog;

    private EventSourceBase.ActivatedHandler changed;

    private ChangeTracker changedHandlers;

    private EventSourceBase.ClearedHandler2 cleared2;

    private EventSourceBase.CacheClock clock;

    private EventSourceBase.CloseHandler2 closeHandler;

    private EventSourceBase.ClosedHandler3 closed;

    private EventSourceBase.DisposedHandler closedHandler;

    private EventSourceBase.LoadedHandler closing;

    private EventSourceBase.CompleteHandler completeHandler;

    private EventSourceBase.CacheConfig config;

    private EventSourceBase.ResultHandler dataInfo;

    private ArrayList entries;

    private EventSourceBase.SavedHandler evicted2;

    private EventSourceBase.CloseHandler evictedHandler;

    private EventSourceBase.ErrorReply expired2;

    private EventSourceBase.CompletedHandler expiredHandler;

    private EventSourceBase.ClosedHandler failHandler;

    private EventSourceBase.DisposedHandler faulted;

    private EventSourceBase.DisposedHandler flushed;

    private EventSourceBase.ChannelRequest flushedHandler;

    private bool isActive;

    private bool isClosed;

    private string label;

    private long lastTicks;

    private EventSourceBase.StartedHandler listener;

    private ConnectionManager poller;

    private EventSourceBase.LoadState progress;

    private EventSourceBase.ChangeHandler resized;

    private EventSourceBase.ChangeArgs savedHandler;

    private EventSourceBase.ChangedHandler5 stateChanged;

    private EventSourceBase.ChangedHandler3 updatedHandler;

    private EventSourceBase.BufferStatus updatedHandler2;

    private Thread workerThread;
}
