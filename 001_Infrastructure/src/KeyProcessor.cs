/*
 * Programs keys by building an ordered step chain for each queued record. Every chain starts with
 * the same three steps and ends with the same eleven. The record's active and code flags decide
 * which steps go in between. Once the whole base queue run returns, the context is told that
 * programming has finished.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Keys;

public class KeyProcessor : KeyOperationHandler
{
    private IDeviceSession _appContext;
    private IBlocklistsProvider _blocklistsProvider;
    private AppSettings _appSettings;
    /// <summary>
    /// These are kept here as well because the base class holds its own copies as private fields.
    /// </summary>
    private readonly IHardPacketService _keyStore;
    private readonly IKeysProvider _keysProvider;

    public KeyProcessor(
        IHardPacketService keyStore, 
        IDeviceSession appContext,
        IClientEvents eventSource, 
        IKeysProvider keysProvider,
        IBlocklistsProvider blocklistsProvider,
        AppSettings appSettings) 
        :base(eventSource, keysProvider, keyStore)
    {
        _appContext = appContext;
        _blocklistsProvider = blocklistsProvider;
        _appSettings = appSettings;
        _keyStore = keyStore;
        _keysProvider = keysProvider;
    }

    public override async Task ProcessQueueAsync()
    {
        // OnKeyProgrammingFinished is raised only after the base run completes. If the run throws,
        // it is not raised.
        await base.ProcessQueueAsync();
        Context().OnKeyProgrammingFinished();
    }

    protected override IEnumerable<IConnectionChecker> CreateSteps(KeyRecord process)
    {
        // One PageSource per record is passed to each page-related step below, so they all share
        // the same instance.
        var pageSource = new PageSource();
        var steps = new List<IConnectionChecker>
        {
            new FinishStep(_appContext, Context(), false),
            new ProgrammingWorkflow(process, _keyStore, _appContext, Context(), false),
            new KeyProgrammer(process, _keysProvider),
        };

        // An active record adds no middle steps. An inactive record with a code adds only the hard
        // key data sync. An inactive record without a code takes the else branch and adds the
        // blocklist, expiry, revocation and K5 packet steps.
        if (process == null || process.IsActive || process.HasCode)
        {
            if (!process.IsActive)
            {
                steps.Add(new HardKeyDataSyncStep(process, _keysProvider, pageSource));
            }
        }
        else
        {
            steps.Add(new BlocklistUpdater(process, _keysProvider));
            steps.Add(new ExpiryCheck(process, _keyStore, _keysProvider, _appContext, Context()));
            steps.Add(new KeyRevocationAction(process, _keysProvider, _keyStore, pageSource, _appContext, Context()));
            steps.Add(new K5HardPacketUpdate(process, _keysProvider, pageSource));
        }

        steps.Add(new PageIdFetcher(process, _appSettings, _keyStore, _appContext, Context()));
        steps.Add(new KeyPacketSyncStep(process, pageSource, _keysProvider));
        steps.Add(new KeyStateUpdater(process, _keysProvider, Context()));
        steps.Add(new KeyProgrammingResolver(process, pageSource, _keyStore, _appContext, Context()));
        // ProgrammingResultUpdater is added twice, here after the resolver and again after the
        // page loader, each time with the shared PageSource.
        steps.Add(new ProgrammingResultUpdater(_keysProvider, pageSource));
        steps.Add(new KeyStateLoader(process, _keyStore, _appContext, Context()));
        steps.Add(new BlocklistSyncStep(process, pageSource, _keyStore, _blocklistsProvider));
        steps.Add(new PageLoader(process, pageSource, _keyStore, _appContext, Context()));
        steps.Add(new ProgrammingResultUpdater(_keysProvider, pageSource));
        steps.Add(new CleanupAction(process, _keyStore, _appContext, Context()));
        // FinalizeAction is always the last step, after CleanupAction.
        steps.Add(new FinalizeAction(process, _keyStore, _appContext, Context()));
        return steps;
    }
}
