/*
 * Clears a programming key and then deletes it. On start, it marks the key as clearing if it is
 * not already in that state. The run sets a timeout from the key's serial number, stops with an
 * error if the settings are not ready, and then removes the key's link from each listed user. On
 * release, it marks the key cleared and deletes it.
 */
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Users;
using JaldaTra.Shared.ProgrammingKeys;

internal sealed class ProgrammingKeyDeleteStep : CacheSessionBase
{
    private IUsersProvider usersProvider;
    public ProgrammingKeyDeleteStep(ProgrammingRequest entry,
        IDeviceSession appContext,
        IUsersProvider usersProvider,
        IClientEvents eventSource
    ) : base(entry, appContext, eventSource)
    {
        this.usersProvider = usersProvider;
    }

    protected override async Task BeginAsync(CancellationToken token)
    {
        Reset().OnLockConnected(Context());
        // The state write is skipped when the key already is ClearingStarted.
        if (Context().Key.State != ProgrammingKeyState.ClearingStarted)
        {
            await usersProvider.UpdateProgrammingKeyState(ProgrammingKeyState.ClearingStarted, Context().Id);
        }
    }

    protected override async Task RunCoreAsync(CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        Settings().SetTimeout(Context().Key.SerialNumber);
        token.ThrowIfCancellationRequested();
        if (!Settings().IsReady())
        {
            throw new ProgrammingException(EnabledGate.DecodeString("", 0, "UR472UQQZXSGE448Q4EZMAL9FJL1ZW5H8O2SV9DW2DKP96DFCO"));
        }
        token.ThrowIfCancellationRequested();
        // Links are removed one user at a time, each awaited in turn, so a failure stops the loop
        // and leaves the remaining links in place.
        foreach (Guid id in Context().Key.UserIds)
        {
            await usersProvider.DeleteProgrammingKeyLinkFromUser(Context().Id, id);
        }
    }

    /// <summary>
    /// The fallback is a runner built from this step's own context, settings and reset state.
    /// </summary>
    protected override IConnectionChecker GetFallback() => new ProgrammingRunner(Context(), Settings(), Reset(), true);

    protected override async Task ReleaseAsync()
    {
        await usersProvider.UpdateProgrammingKeyState(ProgrammingKeyState.Cleared, Context().Id);
        await usersProvider.DeleteProgrammingKey(Context().Id);
    }
}
