using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.Keys;

/// <summary>
/// Builds the step list for programming one K5 key (EntryCoordinator picks it for
/// ProgrammingAction.Program with KeyType.K5Key) and publishes completion once the whole queue has
/// been handled. The key's commissioning and hard packets are fetched and checked, its application
/// data and key packets are written, and the transfer is verified.
/// </summary>
public class AuthorizationChecks : KeyOperationHandler
{
    private readonly IDeviceSession _appContext;
    private readonly IHardPacketService _keyStore;
    private readonly IKeysProvider _keysProvider;

    public AuthorizationChecks(
        IHardPacketService keyStore,
        IDeviceSession appContext,
        IClientEvents eventSource,
        IKeysProvider keysProvider)
        : base(eventSource, keysProvider, keyStore)
    {
        _appContext = appContext;
        _keyStore = keyStore;
        _keysProvider = keysProvider;
    }

    public override async Task ProcessQueueAsync()
    {
        await base.ProcessQueueAsync();
        Context().OnKeyProgrammingFinished();
    }

    protected override IEnumerable<IConnectionChecker> CreateSteps(KeyRecord process)
    {
        // One PageSource per key: the packets fetched by the first steps are written by the later ones.
        var pageSource = new PageSource();
        return new List<IConnectionChecker>
        {
            new FinishStep(_appContext, Context(), false),
            new ProgrammingWorkflow(process, _keyStore, _appContext, Context(), false),
            new KeyProgrammer(process, _keysProvider),
            new FetchCommissioningPacketStep(process, _keysProvider, _keyStore, pageSource, _appContext, Context()),
            new AudienceCheck(process, _keyStore, _keysProvider, pageSource, _appContext, Context()),
            new ScopeCheck(process, _keyStore, _keysProvider, pageSource, _appContext, Context()),
            new KeyPacketSyncStep(process, pageSource, _keysProvider),
            new CompositeKeyFetcher(process, _keyStore, _appContext, Context(), pageSource),
            new KeyListFetcher(process, pageSource, _keyStore, _appContext, Context()),
            new KeyApplier(process, pageSource, _keyStore, _appContext, Context()),
            new KeyLoader(pageSource, _keyStore),
            new KeyStateUpdater(process, _keysProvider, Context()),
            new CleanupAction(process, _keyStore, _appContext, Context()),
            new FinalizeAction(process, _keyStore, _appContext, Context()),
        };
    }
}
