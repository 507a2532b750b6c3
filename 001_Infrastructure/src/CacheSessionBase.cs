/// <summary>
/// Holds a programming request, a device session and a client event sink, and exposes them to
/// subclasses through accessor methods. GetFallback returns a waiter when the request is enabled,
/// and otherwise a runner, first calling the inherited reset if the session is not ready.
/// Completion reports the connected lock for the request to the event sink.
/// </summary>
public abstract class CacheSessionBase : AsyncServiceBase
{
	private readonly ProgrammingRequest entry;

	private readonly IDeviceSession appContext;

	private readonly IClientEvents eventSource;

	[System.NonSerialized]
	internal string? CacheKey;

	protected CacheSessionBase(ProgrammingRequest entry, IDeviceSession appContext, IClientEvents eventSource)
		: base(null)
	{
		this.entry = entry;
		this.appContext = appContext;
		this.eventSource = eventSource;
	}

	protected ProgrammingRequest Context()
	{
		return this.entry;
	}

	protected IDeviceSession Settings()
	{
		return this.appContext;
	}

	/// <summary>
	/// This hides the inherited Reset, so inside this class Reset() returns the event sink and the
	/// inherited behaviour needs an explicit base.Reset() call.
	/// </summary>
	protected new IClientEvents Reset()
	{
		return this.eventSource;
	}

	protected override IConnectionChecker GetFallback()
	{
		// When IsEnabled holds, the waiter is returned and the inherited reset is skipped.
		if (Context().IsEnabled)
		{
			return new ProgrammingWaiter(Context(), Settings(), Reset(), true);
		}
		if (!Settings().IsReady())
		{
			// The base call is needed here, because a plain Reset() would only fetch the event
			// sink.
			base.Reset();
		}
		return new ProgrammingRunner(Context(), Settings(), Reset(), true);
	}

	protected override global::System.Threading.Tasks.Task CompleteAsync(global::System.Threading.CancellationToken cancellationToken)
	{
		Reset().OnLockConnected(Context());
		return global::System.Threading.Tasks.Task.CompletedTask;
	}
}
