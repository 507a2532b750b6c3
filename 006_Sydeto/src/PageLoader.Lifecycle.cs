using System;
using System.Threading;

public partial class PageLoader : EventSourceBase, System.IDisposable
{
    internal bool Close()
    {
        bool success = true;

        try
        {
            if (this.poller != null)
            {
                // The release result is passed straight back; with no poller, Close reports true.
                success = this.poller.TryRelease(false);
                return success;
            }
            return success;
        }
        catch (Exception exception)
        {
            exception.ToString();
            // Any exception during release is turned into a false result and never reaches the
            // caller.
            success = false;
        }
        return success;
    }

    public ValueErrorScope<bool> IsDeviceReady()
    {
        ValueErrorScope<bool> ret = new ValueErrorScope<bool>();
        try
        {
            // With no poller, Value is left as the scope was constructed rather than set to true.
            if (this.poller != null)
            {
                this.poller.Stop();
                // A new delegate over the same target and method compares equal, so this removes
                // the handler subscribed when the poller was set up.
                this.poller.RemoveStateChanged(new ConnectionManager.StateChangedHandler(this.Dispatch));
                // Blocks the caller until the worker thread ends; Stop is issued first.
                this.workerThread.Join();
                this.workerThread = null;
                ret.Value = true;
            }
        }
        catch (Exception exception)
        {
            exception.ToString();
            ret.Value = false;
        }
        finally
        {
            // Runs even when a step throws, so later calls always find no poller and IsRunning
            // reports false.
            this.poller = null;
        }
        return ret;
    }

    internal bool IsRunning()
    {
        if (poller != null)
        {
            // False whenever there is no poller, including after IsDeviceReady has cleared it.
            return poller.IsConnected();
        }
        return false;
    }

    private void Run(StatusCode status)
    {
        // Each call starts its own foreground thread and returns at once, so commands run in no
        // fixed order and the process waits for them before exiting.
        new System.Threading.Thread(new System.Threading.ThreadStart(new CommandRouter(this, status, "", "").Dispatch)).Start();
    }

    private void RunNamed(StatusCode status, string name)
    {
        // The argument string is passed as empty when only a name is given.
        new System.Threading.Thread(new System.Threading.ThreadStart(new CommandRouter(this, status, name, "").Dispatch)).Start();
    }

    private void RunWithArgs(StatusCode status, string name, string args)
    {
        new System.Threading.Thread(new System.Threading.ThreadStart(new CommandRouter(this, status, name, args).Dispatch)).Start();
    }

    private void RunFull(StatusCode status, LookupMode mode, string name, ref bool handled, string args, ChangeDetails details)
    {
        // Unlike the other overloads, this one also passes a lookup mode, change details and the
        // handled flag to the router.
        new System.Threading.Thread(new System.Threading.ThreadStart(new CommandRouter(this, status, mode, name, ref handled, args, details).Dispatch)).Start();
    }

    #region 

    /// <summary>
    /// Each event below uses the same compare-exchange loop on its own backing field, so a race on
    /// one event never blocks another.
    /// </summary>
    public event EventSourceBase.CacheConfig Stopped
    {
        add
        {
            CacheConfig expected;
            CacheConfig current = this.config;
            do
            {
                expected = current;
                CacheConfig updated = (CacheConfig)Delegate.Combine(expected, value);
                // Delegate.Combine builds a new list, so the exchange only succeeds if no other
                // thread swapped the field since it was read; otherwise the loop retries with the
                // newer list. This lets subscribers be added from several threads without a lock
                // and without losing each other's handlers.
                current = Interlocked.CompareExchange<CacheConfig>(ref this.config, updated, expected);
            } while (current != expected);
        }
        remove
        {
            CacheConfig expected;
            CacheConfig current = this.config;
            do
            {
                expected = current;
                // Delegate.Remove drops only the last matching entry and returns the list
                // unchanged when the handler was never subscribed, so the loop still ends after
                // one pass.
                CacheConfig updated = (CacheConfig)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange<CacheConfig>(ref this.config, updated, expected);
            } while (current != expected);
        }
    }

    public event EventSourceBase.DisposedHandler Faulted
    {
        add
        {
            DisposedHandler expected;
            DisposedHandler current = this.faulted;
            do
            {
                expected = current;
                DisposedHandler updated = (DisposedHandler)Delegate.Combine(expected, value);
                current = Interlocked.CompareExchange<DisposedHandler>(ref this.faulted, updated, expected);
            } while (current != expected);
        }
        remove
        {
            DisposedHandler expected;
            DisposedHandler current = this.faulted;
            do
            {
                expected = current;
                DisposedHandler updated = (DisposedHandler)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange<DisposedHandler>(ref this.faulted, updated, expected);
            } while (current != expected);
        }
    }

    public event EventSourceBase.LoadState Progress
    {
        add
        {
            LoadState expected;
            LoadState current = this.progress;
            do
            {
                expected = current;
                LoadState updated = (LoadState)Delegate.Combine(expected, value);
                current = Interlocked.CompareExchange<LoadState>(ref this.progress, updated, expected);
            } while (current != expected);
        }
        remove
        {
            LoadState expected;
            LoadState current = this.progress;
            do
            {
                expected = current;
                LoadState updated = (LoadState)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange<LoadState>(ref this.progress, updated, expected);
            } while (current != expected);
        }
    }

    public event EventSourceBase.CacheClock Completed
    {
        add
        {
            CacheClock expected;
            CacheClock current = this.clock;
            do
            {
                expected = current;
                CacheClock updated = (CacheClock)Delegate.Combine(expected, value);
                current = Interlocked.CompareExchange<CacheClock>(ref this.clock, updated, expected);
            } while (current != expected);
        }
        remove
        {
            CacheClock expected;
            CacheClock current = this.clock;
            do
            {
                expected = current;
                CacheClock updated = (CacheClock)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange<CacheClock>(ref this.clock, updated, expected);
            } while (current != expected);
        }
    }

    public event EventSourceBase.CancelledHandler Cancelled
    {
        add
        {
            CancelledHandler expected;
            CancelledHandler current = this.cancelled;
            do
            {
                expected = current;
                CancelledHandler updated = (CancelledHandler)Delegate.Combine(expected, value);
                current = Interlocked.CompareExchange<CancelledHandler>(ref this.cancelled, updated, expected);
            } while (current != expected);
        }
        remove
        {
            CancelledHandler expected;
            CancelledHandler current = this.cancelled;
            do
            {
                expected = current;
                CancelledHandler updated = (CancelledHandler)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange<CancelledHandler>(ref this.cancelled, updated, expected);
            } while (current != expected);
        }
    }

    public event EventSourceBase.ActivatedHandler Changed
    {
        add
        {
            ActivatedHandler expected;
            ActivatedHandler current = this.changed;
            do
            {
                expected = current;
                ActivatedHandler updated = (ActivatedHandler)Delegate.Combine(expected, value);
                current = Interlocked.CompareExchange<ActivatedHandler>(ref this.changed, updated, expected);
            } while (current != expected);
        }
        remove
        {
            ActivatedHandler expected;
            ActivatedHandler current = this.changed;
            do
            {
                expected = current;
                ActivatedHandler updated = (ActivatedHandler)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange<ActivatedHandler>(ref this.changed, updated, expected);
            } while (current != expected);
        }
    }

    public event EventSourceBase.LoadedHandler Closing
    {
        add
        {
            LoadedHandler expected;
            LoadedHandler current = this.closing;
            do
            {
                expected = current;
                LoadedHandler updated = (LoadedHandler)Delegate.Combine(expected, value);
                current = Interlocked.CompareExchange<LoadedHandler>(ref this.closing, updated, expected);
            } while (current != expected);
        }
        remove
        {
            LoadedHandler expected;
            LoadedHandler current = this.closing;
            do
            {
                expected = current;
                LoadedHandler updated = (LoadedHandler)Delegate.Remove(expected, value);
                current = Interlocked.CompareExchange<LoadedHandler>(ref this.closing, updated, expected);
            } while (current != expected);
        }
    }

    #endregion
}
