using System;
using System.Threading;

public partial class PageLoader : EventSourceBase, IDisposable
{
	public ValueErrorScope<string> SetDeviceFlag(int listNum, bool returnBytes)
	{
		return backend.SendBlockCommand(listNum, returnBytes);
	}
	public ValueErrorScope<int> GetDeviceCount(int listNum)
	{
		ValueErrorScope<int> result = new ValueErrorScope<int>();
		if (entries == null)
		{
			result.Error.Report(-1, "Ei lukkolistaa");
		}
		else if (entries.Count == 6)
		{
			if (listNum >= 6)
			{
				result.Error.Report(-1, "Ei lukkolistaa");
			}
			else
			{
				result.Value = ((Record)entries[listNum]).Flags;
			}
		}
		else
		{
			result.Error.Report(-1, "Ei lukkolistaa");
		}
		return result;
	}
	/// <summary>
	/// The value of one of the six records of the lock list, checked as GetDeviceCount checks.
	/// </summary>
	private ValueErrorScope<int> GetRecordValue(int index)
	{
		ValueErrorScope<int> result = new ValueErrorScope<int>();
		if (entries == null || entries.Count != 6 || index >= 6)
		{
			result.Error.Report(-1, "Ei lukkolistaa");
		}
		else
		{
			result.Value = ((Record)entries[index]).Value;
		}
		return result;
	}
	public ValueErrorScope<bool> IsDeviceAt(int num)
	{
		ValueErrorScope<bool> result = new ValueErrorScope<bool>();
		if (entries == null)
		{
			result.Error.Report(-1, "Ei lukkolistaa");
		}
		else if (entries.Count == 6)
		{
			if (num >= 6)
			{
				result.Error.Report(-1, "Ei lukkolistaa");
			}
			else
			{
				// Tests bit 0x10 of Flags. For example, 0x13 gives true and 0x0F gives false.
				result.Value = (((Record)entries[num]).Flags & 0x10) == 16;
			}
		}
		else
		{
			result.Error.Report(-1, "Ei lukkolistaa");
		}
		return result;
	}
	public void Dispose()
	{
		if (backend != null)
		{
			IsDeviceReady();
			backend.CloseSession();
			backend.Dispose4();
		}
		// A second Dispose does nothing more. SetDebug throws after disposal because it uses
		// backend.
		backend = null;
	}

	public void AddChangedHandler(ChangeTracker value)
	{
		ChangeTracker original;
		ChangeTracker previous;
		do
		{
			previous = changedHandlers;
			// Lock-free update. If another thread swapped the delegate after it was read, the
			// exchange fails and the loop retries with the new value.
			original = Interlocked.CompareExchange(ref changedHandlers, (ChangeTracker)Delegate.Combine(previous, value), previous);
		}
		while ((object)original != previous);
	}

	public void RemoveChangedHandler(ChangeTracker value)
	{
		ChangeTracker original;
		ChangeTracker previous;
		do
		{
			previous = changedHandlers;
			original = Interlocked.CompareExchange(ref changedHandlers, (ChangeTracker)Delegate.Remove(previous, value), previous);
		}
		while ((object)original != previous);
	}

	internal void RaiseChanged(object sender, ResultEventArgs e)
	{
		if (changedHandlers != null)
		{
			changedHandlers(sender, e);
		}
	}
	public bool SetDebug(bool objectPresent)
	{
		isActive = objectPresent;
		backend.SetEnabled(objectPresent);
		return objectPresent;
	}
	public bool IsDebug()
	{
		return isActive;
	}
	private ValueErrorScope<bool> EvaluateAccess(bool readTag, bool checkFound)
	{
		ValueErrorScope<bool> result = new ValueErrorScope<bool>();
		try
		{
			// A disconnected device reports false without setting an error.
			if (!backend.IsConnected)
			{
				result.Value = false;
				return result;
			}
			result.Value = backend.HasSource();
			if (result.Value && checkFound)
			{
				result.Value = backend.Source.IsFound().Value;
			}
			// Tag data can only clear a true result, never set it.
			if (readTag && backend.HasSource())
			{
				result.Value = result.Value && backend.Source.ReadTagData().Value;
			}
		}
		catch (Exception exception)
		{
			// Exceptions are returned in Error instead of being thrown.
			result.Error.ReportException(exception);
		}
		return result;
	}
	internal DeviceFrameArgs Backend
	{
		get
		{
			return backend;
		}
	}
	private void Dispatch(object sender, MessageEventArgs e)
	{
		switch (e.Session)
		{
		case StatusCode.None:
			RunNamed(StatusCode.None, e.Title());
			break;
		case StatusCode.Unknown:
			RunNamed(StatusCode.Unknown, e.Title());
			break;
		case StatusCode.Ready:
			RunWithArgs(StatusCode.Ready, e.Body(), e.Title());
			break;
		case StatusCode.Started:
			Run(StatusCode.Started);
			break;
		case StatusCode.Stopped:
			{
				string value = e.Body();
				// Only a 20-character title with body "-1" is remapped. Characters 6 to 11 are
				// read as hex and matched against the six record values. Convert.ToInt32 throws
				// FormatException if they are not hex.
				if (e.Title().Length == 20 && e.Body().CompareTo("-1") == 0)
				{
					int target = Convert.ToInt32(e.Title().Substring(6, 6), 16);
					for (int index = 0; index < 6; index++)
					{
						if (GetRecordValue(index).Value == target)
						{
							// Becomes the two-digit index of the matching record, e.g. 3 gives
							// "03". If several records match, the last one wins. With no match the
							// value stays "-1".
							value = index.ToString().PadLeft(2, '0');
						}
					}
				}
				RunWithArgs(StatusCode.Stopped, e.Title().ToLower(), value);
				break;
			}
		case StatusCode.Paused:
			RunNamed(StatusCode.Paused, e.Body());
			break;
		case StatusCode.Resumed:
			Run(StatusCode.Resumed);
			break;
		case StatusCode.Queued:
			RunWithArgs(StatusCode.Queued, e.Title(), e.Body());
			break;
		case StatusCode.Dequeued:
			Run(StatusCode.Dequeued);
			break;
		case StatusCode.Sent:
			RunNamed(StatusCode.Sent, e.Title().ToLower());
			break;
		case StatusCode.Received:
			{
				bool hasName = false;
				RunFull(StatusCode.Received, LookupMode.Write, string.Format(DeviceFrameArgs.GetErrorMessage(501), e.Title()), ref hasName, e.Title(), ChangeDetails.On);
				break;
			}
		case StatusCode.Rejected:
			RunNamed(StatusCode.Rejected, e.Body());
			break;
		case StatusCode.Timeout:
			label = e.Body();
			RunWithArgs(StatusCode.Timeout, e.Body(), e.Title().ToLower());
			break;
		case StatusCode.Cancelled:
			Run(StatusCode.Cancelled);
			break;
		case StatusCode.Failed:
			Run(StatusCode.Failed);
			break;
		case StatusCode.Retried:
			Run(StatusCode.Retried);
			break;
		case StatusCode.Archived:
			Run(StatusCode.Archived);
			break;
		case StatusCode.Restored:
			RunNamed(StatusCode.Restored, e.Title().ToLower());
			break;
		case StatusCode.Deleted:
			RunNamed(StatusCode.Deleted, e.Body());
			break;
		case StatusCode.Locked:
			Run(StatusCode.Locked);
			break;
		case StatusCode.Unlocked:
			RunNamed(StatusCode.Unlocked, e.Title());
			break;
		case StatusCode.Expired:
			RunNamed(StatusCode.Expired, e.Title());
			break;
		case StatusCode.Renewed:
			RunWithArgs(StatusCode.Renewed, e.Title(), e.Body());
			break;
		case StatusCode.Suspended:
			RunNamed(StatusCode.Suspended, e.Title());
			break;
		case StatusCode.Deactivated:
			RunNamed(StatusCode.Deactivated, e.Title());
			break;
		case StatusCode.Invalidated:
			// Invalidated notices are dropped once isClosed is set.
			if (!isClosed)
			{
				RunWithArgs(StatusCode.Invalidated, e.Title(), e.Body());
			}
			break;
		case StatusCode.Synced:
			RunNamed(StatusCode.Synced, e.Title());
			break;
		}
	}
	internal void RaiseValidating(LookupMode sender, string e, ref bool accessAllowedByLL, string actionTypeSelected, ChangeDetails llMonitoringLevel)
	{
		if (validatingHandlers != null)
		{
			validatingHandlers(sender, e, ref accessAllowedByLL, actionTypeSelected, llMonitoringLevel);
		}
		// The flag starts from the caller's value and handlers may change it. A false result marks
		// the backend busy.
		if (!accessAllowedByLL)
		{
			backend.SetBusy(true);
		}
	}
	/// <summary>
	/// A timed-out notice goes to the TimedOut handlers, the only ones taking its six values; enabled is
	/// passed as the count (1 or 0).
	/// </summary>
	internal void WriteRecord(string name, string value, string text, bool flag, string extra, bool enabled)
	{
		if (timedOutHandlers != null)
		{
			timedOutHandlers(name, value, text, flag, extra, enabled ? 1 : 0);
		}
	}
	internal void RaiseClosed()
	{
		if (closedHandler != null)
		{
			closedHandler();
		}
	}
	internal void RaiseOpened()
	{
		if (faulted != null)
		{
			faulted();
		}
	}

	internal void RaiseSaved()
	{
		if (flushed != null)
		{
			flushed();
		}
	}

	/// <summary>
	/// A removed item goes to the Evicted handlers (AddEvictedHandler).
	/// </summary>
	internal void RaiseItemRemoved(string name)
	{
		if (evictedHandler != null)
		{
			evictedHandler(name);
		}
	}

	/// <summary>
	/// An updated item goes to the ItemUpdated handlers, whose type the device API names Updated
	/// (IDocumentSession.AddUpdated).
	/// </summary>
	internal void RaiseItemUpdated(string name)
	{
		if (itemUpdatedHandlers != null)
		{
			itemUpdatedHandlers(name);
		}
	}

	/// <summary>
	/// A raised error goes to the RaisedError handlers, whose type the device API names ErrorRaised
	/// (IDocumentSession.AddErrorRaised).
	/// </summary>
	internal void OnErrorRaised(string name)
	{
		if (raisedErrorHandlers != null)
		{
			raisedErrorHandlers(name);
		}
	}

	/// <summary>
	/// A paused or rejected notice's message goes to the Progress handlers, whose type the device API
	/// names MessageHandler (IDocumentSession.AddMessageHandler).
	/// </summary>
	internal void NotifyMessage(string name)
	{
		if (progress != null)
		{
			progress(name);
		}
	}

	// The notices below have no handler of their own that takes their values: each reaches the
	// ChangeTracker handlers (RaiseChanged) with its kind, name and value.
	internal void RaiseItemAdded(string name)
	{
		RaiseChanged(this, new ResultEventArgs(name, "", StatusCode.Unknown));
	}

	internal void Notify(string name, string value)
	{
		RaiseChanged(this, new ResultEventArgs(name, value, StatusCode.Ready));
	}

	internal void Route(string name, string value)
	{
		RaiseChanged(this, new ResultEventArgs(name, value, StatusCode.Stopped));
	}

	internal void OnSettingsChanged(string name, string value)
	{
		RaiseChanged(this, new ResultEventArgs(name, value, StatusCode.Queued));
	}

	internal void Dispatch(object name)
	{
		RaiseChanged(this, new ResultEventArgs((string)name, "", StatusCode.Sent));
	}

	internal void IncrementCount()
	{
		RaiseChanged(this, new ResultEventArgs("", "", StatusCode.Retried));
	}

	internal void RunPolling()
	{
		RaiseChanged(this, new ResultEventArgs("", "", StatusCode.Archived));
	}

	internal void ClassifyCode(string name)
	{
		RaiseChanged(this, new ResultEventArgs(name, "", StatusCode.Deleted));
	}

	internal void IncrementTotal()
	{
		RaiseChanged(this, new ResultEventArgs("", "", StatusCode.Locked));
	}

	internal void ForwardMessage(string name)
	{
		RaiseChanged(this, new ResultEventArgs(name, "", StatusCode.Unlocked));
	}

	internal void RaiseError(string name, string value)
	{
		RaiseChanged(this, new ResultEventArgs(name, value, StatusCode.Renewed));
	}

	internal void RaiseInfo(string name)
	{
		RaiseChanged(this, new ResultEventArgs(name, "", StatusCode.Suspended));
	}

	internal void RaiseDebug(string name)
	{
		RaiseChanged(this, new ResultEventArgs(name, "", StatusCode.Deactivated));
	}

	internal void RaisePair(string name, string value)
	{
		RaiseChanged(this, new ResultEventArgs(name, value, StatusCode.Invalidated));
	}

	internal void RaiseWarning(string name)
	{
		RaiseChanged(this, new ResultEventArgs(name, "", StatusCode.Synced));
	}
}
