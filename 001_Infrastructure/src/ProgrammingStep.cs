/// <summary>
/// Base for programming steps built on AsyncServiceBase. Its fallback finishes when the device
/// session is disconnected, and otherwise returns a ProgrammingWorkflow, first calling Reset when
/// the key's Code does not match the session's key id. Completion raises OnKeyWritten for the key.
/// </summary>
public abstract class ProgrammingStep : AsyncServiceBase
{
    private KeyRecord _keyContext;
    private IHardPacketService _keyStore;
    private IDeviceSession _appContext;
    private IClientEvents _eventSource;

    protected ProgrammingStep(
        KeyRecord keyContext,
        IHardPacketService keyStore,
        IDeviceSession appContext,
        IClientEvents eventSource)
        : base(null)
    {
        _keyContext = keyContext;
        _keyStore = keyStore;
        _appContext = appContext;
        _eventSource = eventSource;
    }

    protected override IConnectionChecker GetFallback()
    {
        if (!_appContext.IsConnected())
        {
            return new FinishStep(_appContext, _eventSource, true);
        }

        // For example, Code "1234" with a session key id of 1234 skips Reset, while Code "12A4",
        // or a session id of 999, triggers it.
        if (!int.TryParse(_keyContext.Code, out var serialNumber)
            || _appContext.GetKeyIdOrDefault() != serialNumber)
        {
            Reset();
        }

        return new ProgrammingWorkflow(_keyContext, _keyStore, _appContext, _eventSource, true);
    }

    protected override Task CompleteAsync(CancellationToken ct)
    {
        _eventSource.OnKeyWritten(_keyContext);

        return Task.CompletedTask;
    }
}
