using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// Abstract base for connection checks. Runs the core step with retries on programming errors,
/// then delegates to the parent (or fallback) checker and completes unless that checker fails.
/// </summary>
public abstract class AsyncServiceBase : IConnectionChecker
{
    private readonly IConnectionChecker? _parent;

    private const int MaxRetries = 3;
    private int _attempt;

    protected AsyncServiceBase(IConnectionChecker? parent = null) => _parent = parent;

    /// <summary>
    /// Resets the retry counter.
    /// </summary>
    public void Reset() => _attempt = 0;

    /// <summary>
    /// Runs the check with retry support.
    /// </summary>
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        await BeginAsync(cancellationToken);
        var succeeded = false;

        while (!succeeded)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                await RunCoreAsync(cancellationToken);
                succeeded = true;
            }
            catch (ProgrammingException)
            {
                if (_attempt > MaxRetries)
                    throw;

                _attempt++;
                await ReleaseAsync();
            }
        }

        var checker = _parent ?? GetFallback();
        if (!await checker.CheckAsync(cancellationToken))
            return false;

        cancellationToken.ThrowIfCancellationRequested();
        await CompleteAsync(cancellationToken);

        return true;
    }

    /// <summary>
    /// Custom execution logic implemented by derived types.
    /// </summary>
    protected abstract Task RunCoreAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Checker used when no parent was given.
    /// </summary>
    protected virtual IConnectionChecker GetFallback()
    {
        if (_parent != null)
            return _parent;

        throw new InvalidOperationException(EnabledGate.DecodeString("", 14, "BSNZKEI0B1FTAC0RGDCPZ5O3ZZ6ID6XGEQZ1Y30D6BI5PMJBS73AHW7OA"));
    }

    protected virtual Task BeginAsync(CancellationToken cancellationToken) => Task.CompletedTask;

    protected virtual Task ReleaseAsync() => Task.CompletedTask;

    protected virtual Task CompleteAsync(CancellationToken cancellationToken) => Task.CompletedTask;
}
