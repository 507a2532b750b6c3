/*
 * Exposes FobController's stored state as plain get/set properties and defines a Closed event
 * whose handler list is updated without locks. Each property reads or writes its backing field
 * directly, with no validation or change notification. The event accessors retry a
 * compare-exchange on the changed field so that concurrent subscribe and unsubscribe calls don't
 * overwrite each other.
 */
using System;
using System.Threading;
using Sydeto.P10if;

public partial class FobController : EventSourceBase, IDisposable
{
    /// <summary>
    /// Write-only: the value is stored in fobType, and no getter is declared here.
    /// </summary>
    public Sydeto.P10if.eFobType Kind
    {
        set { fobType = value; }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public ExportStatus Holder
    {
        get { return holder; }
        set { holder = value; }
    }

    public bool IsActive
    {
        get { return isActive; }
        set { isActive = value; }
    }

    /// <summary>
    /// Title reads and writes the sourceUrl field, not a field of its own name.
    /// </summary>
    public string Title
    {
        get { return sourceUrl; }
        set { sourceUrl = value; }
    }

    public string Label
    {
        get { return label; }
        set { label = value; }
    }

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    /// <summary>
    /// Stored as given; null or any controller is accepted without checks.
    /// </summary>
    public FobController Parent
    {
        get { return parent; }
        set { parent = value; }
    }

    public int Width
    {
        get { return width; }
        set { width = value; }
    }

    public int Height
    {
        get { return height; }
        set { height = value; }
    }

    public int Depth
    {
        get { return depth; }
        set { depth = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    public int Total
    {
        get { return total; }
        set { total = value; }
    }

    public DateTime Created
    {
        get { return created; }
        set { created = value; }
    }

    public string Owner
    {
        get { return owner; }
        set { owner = value; }
    }

    public string Notes
    {
        get { return notes; }
        set { notes = value; }
    }

    public DateTime Updated
    {
        get { return updated; }
        set { updated = value; }
    }

    public int Revision
    {
        get { return revision; }
        set { revision = value; }
    }

    /// <summary>
    /// Handlers for Closed are kept in the changed field.
    /// </summary>
    public event EventHandler<ErrorEventArgs> Closed
    {
        add
        {
            // Snapshot the list and build a new combined delegate, since delegates are immutable.
            // The result is published only if changed still holds the snapshot; otherwise
            // CompareExchange returns the newer list and the loop retries with it.
            EventHandler<ErrorEventArgs> eventHandler = changed;
            EventHandler<ErrorEventArgs> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<ErrorEventArgs> combined = (EventHandler<ErrorEventArgs>)Delegate.Combine(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref changed, combined, eventHandler2);
            }
            while (!ReferenceEquals(eventHandler, eventHandler2));
        }
        remove
        {
            // Same retry loop; Delegate.Remove leaves the list as it is if value was never added,
            // and yields null once the last handler is removed.
            EventHandler<ErrorEventArgs> eventHandler = changed;
            EventHandler<ErrorEventArgs> eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler<ErrorEventArgs> reduced = (EventHandler<ErrorEventArgs>)Delegate.Remove(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref changed, reduced, eventHandler2);
            }
            while (!ReferenceEquals(eventHandler, eventHandler2));
        }
    }
}
