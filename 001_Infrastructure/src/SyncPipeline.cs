/*
 * Runs queued lock requests through the base queue processor, building three steps per request
 * that share one settings object. Failures become error reports instead of being rethrown. The
 * context's programming-finished notification is raised after processing completes, or right away
 * when nothing is pending.
 */
using JaldaTra.Domain.Common.Exceptions;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class SyncPipeline(ILockDeviceSession lockSession, IDeviceSession appContext, ILockQueryService lockCatalog, IDeviceRegistrationService pageIndex, IClientEvents eventSource) : QueueProcessor<LockRequest>(eventSource) {
    private readonly ILockDeviceSession lockSession = lockSession;
    private readonly IDeviceSession appContext = appContext;
    private readonly ILockQueryService lockCatalog = lockCatalog;
    private readonly IDeviceRegistrationService pageIndex = pageIndex;

    public override async Task ProcessQueueAsync() {
        if (!pending.IsEmpty) {
            this.IsRunning = true;
            // A new cancellation source is set up before each run, and its token is what
            // processing observes.
            this.ResetCancellation();
            await this.ProcessAsync(cancellation.Token);
            this.IsRunning = false;
            this.Context().OnNetworkModuleProgrammingFinished();
        } else {
            this.Context().OnNetworkModuleProgrammingFinished();
        }
    }

    protected override Task HandleFailureAsync(LockRequest config, Exception exception) {
        // The failure is stored in results under the request's reference and owner, and the
        // completed task returned here means it is not rethrown.
        results.Add(ErrorReport.CreateFromException(config.Reference, config.OwnerId, exception.ToProgrammingException()));
        return Task.CompletedTask;
    }

    protected override List<IConnectionChecker> CreateSteps(LockRequest config) {
        // One settings instance is created per request and handed to all three steps, so they
        // share it.
        FeatureSettings settings = new FeatureSettings();
        return new List<IConnectionChecker> { new LockStatusSync(config, settings, this.lockCatalog), new WriteStep(settings, this.appContext, this.Context()), new ProfileFetchOperation(config, settings, this.lockSession, this.pageIndex, this.Context()) };
    }
}
