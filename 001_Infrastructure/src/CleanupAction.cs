using System.Threading;
using System.Threading.Tasks;

internal sealed class CleanupAction : ProgrammingStep
{
    private readonly KeyStore m_keyStore;

    public CleanupAction(KeyContext a_key, KeyStore a_keyStore, AppContext2 a_appContext, EventSourceBase a_eventSource) : base(a_key, a_keyStore, a_appContext, a_eventSource)
    {
        m_keyStore = a_keyStore;
    }

    protected override Task<bool> ExecuteAsync(CancellationToken a_cancellationToken)
    {
        m_keyStore.Cleanup();
        return Task.FromResult(true);
    }
}
