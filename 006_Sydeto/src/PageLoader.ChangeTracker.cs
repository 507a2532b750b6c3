using System;
using System.Collections;
using System.Threading;

// Token: 0x02000070 RID: 112
public partial class PageLoader : EventSourceBase, IDisposable
{
	// Token: 0x060004C6 RID: 1222 RVA: 0x00010424 File Offset: 0x0000F824
	public delegate void ChangeTracker(object sender, ResultEventArgs e);

	public void RemoveValueChanged(EventSourceBase.BufferStatus handler)
	{
		// Lock-free removal: delegates are immutable, so a new list is built and swapped in only
		// if no other thread changed the field meanwhile; otherwise the loop retries with the
		// newer list.
		EventSourceBase.BufferStatus current = updatedHandler2;
		EventSourceBase.BufferStatus previous;
		do
		{
			previous = current;
			// Removing the last handler yields null, and removing one that is not subscribed
			// leaves the list as it was.
			EventSourceBase.BufferStatus updated = (EventSourceBase.BufferStatus)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref updatedHandler2, updated, previous);
		}
		while ((object)current != previous);
	}

	public void AddStateChanged(EventSourceBase.ChangedHandler5 handler)
	{
		// Same compare-and-swap pattern as removal, so concurrent adds never drop a handler.
		EventSourceBase.ChangedHandler5 current = stateChanged;
		EventSourceBase.ChangedHandler5 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler5 updated = (EventSourceBase.ChangedHandler5)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref stateChanged, updated, previous);
		}
		while ((object)current != previous);
	}

	public void RemoveStateChanged(EventSourceBase.ChangedHandler5 handler)
	{
		EventSourceBase.ChangedHandler5 current = stateChanged;
		EventSourceBase.ChangedHandler5 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler5 updated = (EventSourceBase.ChangedHandler5)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref stateChanged, updated, previous);
		}
		while ((object)current != previous);
	}

	// Token: 0x060004B7 RID: 1207 RVA: 0x0000ED92 File Offset: 0x0000E192
	public DefaultErrorScope FindItems(System.Collections.ArrayList items)
	{
		return backend.Parser.BuildDaylightData(items);
	}

	// Token: 0x060004B8 RID: 1208 RVA: 0x0000EDA4 File Offset: 0x0000E1A4
	public ValueErrorScope<string> FindByDate(DateTime date)
	{
		return backend.Parser.RunExchange(new DateTime?(date));
	}
}
