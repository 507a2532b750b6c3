using JaldaTra.Domain.Common.Exceptions;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal class SyncPipeline(IDeviceSession2 cacheOptions, IDeviceSession appContext, LockCatalog lockCatalog, PageIndex pageIndex, IClientEvents eventSource) : QueueProcessor<LockRequest>(eventSource) {
    private readonly IDeviceSession2 cacheOptions = cacheOptions;
    private readonly IDeviceSession appContext = appContext;
    private readonly LockCatalog lockCatalog = lockCatalog;
    private readonly PageIndex pageIndex = pageIndex;

    public override async Task ProcessQueueAsync() {
        if (!pending.IsEmpty) {
            this.SetRunning(true);
            // Reset before reading the token so an earlier cancellation does not stop this run.
            this.ResetCancellation();
            await this.ProcessAsync(cancellation.Token);
            this.SetRunning(false);
            this.Context().hd();
        } else {
            this.Context().hd();
        }
    }

    protected override Task HandleFailureAsync(LockRequest config, Exception exception) {
        // Recording the failure instead of rethrowing lets the remaining devices in the batch
        // still run.
        results.Add(ErrorReport.a(config.c(), config.h(), exception.ToProgrammingException()));
        return Task.CompletedTask;
    }

    protected override List<IConnectionChecker> CreateSteps(LockRequest config) {
        FeatureSettings settings = new FeatureSettings();
        // One settings object per device is shared by its three steps, so values an earlier step
        // sets are visible to later ones.
        return new List<IConnectionChecker> { new LockStatusSync(config, settings, this.lockCatalog), new WriteStep(settings, this.appContext, this.Context()), new ProfileFetchOperation(config, settings, this.cacheOptions, this.pageIndex, this.Context()) };
    }
}
