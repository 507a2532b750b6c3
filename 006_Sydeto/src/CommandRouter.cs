using System;

// Token: 0x0200006E RID: 110
internal class CommandRouter
{
	// Token: 0x060004A4 RID: 1188 RVA: 0x0000E81F File Offset: 0x0000DC1F
	public CommandRouter(PageLoader owner, StatusCode kind, string name, string value)
	{
		// Only this constructor sets Value; routers built otherwise pass null to the handlers that
		// read it.
		this.Owner = owner;
		this.Kind = kind;
		this.Name = name;
		this.Value = value;
	}

	// Token: 0x060004A5 RID: 1189 RVA: 0x0000E844 File Offset: 0x0000DC44
	public CommandRouter(PageLoader owner, StatusCode kind, LookupMode info, string name, ref bool flag, string text, ChangeDetails change)
	{
		this.Owner = owner;
		this.Kind = kind;
		this.Name = name;
		// flag is only read here. Changes the handler makes during Received land in this.Flag, not
		// in the caller's variable.
		this.Flag = flag;
		this.Info = info;
		this.Text = text;
		this.Change = change;
	}

	// Token: 0x060004A6 RID: 1190 RVA: 0x0000E879 File Offset: 0x0000DC79
	public CommandRouter(PageLoader owner, StatusCode kind, LookupMode info, string name, string text, bool flag)
	{
		this.Owner = owner;
		this.Kind = kind;
		this.Name = name;
		this.Info = info;
		this.Text = text;
		this.Flag = flag;
	}

	// Token: 0x060004A7 RID: 1191 RVA: 0x0000E8AC File Offset: 0x0000DCAC
	public CommandRouter(PageLoader owner, StatusCode kind, LookupMode info, string name, string text, bool flag, string extra)
	{
		this.Owner = owner;
		this.Kind = kind;
		this.Name = name;
		this.Info = info;
		this.Text = text;
		this.Flag = flag;
		// Only this constructor sets Extra, which the Timeout case passes on.
		this.Extra = extra;
	}

	// Token: 0x060004A8 RID: 1192 RVA: 0x0000E8E4 File Offset: 0x0000DCE4
	internal void Dispatch()
	{
		// Codes with no case are dropped without calling the owner, as are Activated, Validated,
		// Acknowledged, Skipped and Completed.
		switch (this.Kind)
		{
		case StatusCode.None:
			this.Owner.RaiseItemRemoved(this.Name);
			return;
		case StatusCode.Activated:
		case StatusCode.Validated:
			break;
		case StatusCode.Unknown:
			this.Owner.RaiseItemAdded(this.Name);
			return;
		case StatusCode.Ready:
			this.Owner.Notify(this.Name, this.Value);
			return;
		case StatusCode.Started:
			this.Owner.RaiseSaved();
			return;
		case StatusCode.Stopped:
			this.Owner.Route(this.Name, this.Value);
			return;
		case StatusCode.Paused:
			// Paused and Rejected share this handler, just as Resumed and Cancelled both call
			// Close.
			this.Owner.NotifyMessage(this.Name);
			return;
		case StatusCode.Resumed:
			this.Owner.Close();
			return;
		case StatusCode.Queued:
			this.Owner.OnSettingsChanged(this.Name, this.Value);
			return;
		case StatusCode.Dequeued:
			this.Owner.RaiseOpened();
			return;
		case StatusCode.Sent:
			this.Owner.Dispatch(this.Name);
			return;
		case StatusCode.Received:
			// Only the constructor taking ref flag sets Change, so elsewhere this passes null.
			this.Owner.RaiseValidating(this.Info, this.Name, ref this.Flag, this.Text, this.Change);
			return;
		case StatusCode.Acknowledged:
			break;
		case StatusCode.Rejected:
			this.Owner.NotifyMessage(this.Name);
			return;
		case StatusCode.Timeout:
			// No constructor sets Enabled, so it is false unless assigned directly.
			this.Owner.WriteRecord(this.Name, this.Value, this.Text, this.Flag, this.Extra, this.Enabled);
			return;
		case StatusCode.Cancelled:
			this.Owner.Close();
			return;
		case StatusCode.Failed:
			this.Owner.RaiseClosed();
			return;
		case StatusCode.Retried:
			this.Owner.IncrementCount();
			return;
		case StatusCode.Skipped:
		case StatusCode.Completed:
			return;
		case StatusCode.Archived:
			this.Owner.RunPolling();
			return;
		case StatusCode.Restored:
			this.Owner.OnErrorRaised(this.Name);
			return;
		case StatusCode.Deleted:
			this.Owner.ClassifyCode(this.Name);
			return;
		case StatusCode.Locked:
			this.Owner.IncrementTotal();
			return;
		case StatusCode.Unlocked:
			this.Owner.ForwardMessage(this.Name);
			return;
		case StatusCode.Expired:
			this.Owner.RaiseItemUpdated(this.Name);
			return;
		case StatusCode.Renewed:
			this.Owner.RaiseError(this.Name, this.Value);
			return;
		case StatusCode.Suspended:
			this.Owner.RaiseInfo(this.Name);
			return;
		case StatusCode.Deactivated:
			this.Owner.RaiseDebug(this.Name);
			return;
		case StatusCode.Invalidated:
			this.Owner.RaisePair(this.Name, this.Value);
			return;
		case StatusCode.Synced:
			this.Owner.RaiseWarning(this.Name);
			return;
		default:
			return;
		}
	}

	// Token: 0x0400018C RID: 396
	internal PageLoader Owner;

	// Token: 0x0400018D RID: 397
	internal string Name;

	// Token: 0x0400018E RID: 398
	internal StatusCode Kind;

	// Token: 0x0400018F RID: 399
	internal string Value;

	// Token: 0x04000190 RID: 400
	internal string Extra;

	// Token: 0x04000191 RID: 401
	internal string Text = "";

	// Token: 0x04000192 RID: 402
	internal bool Flag;

	// Token: 0x04000193 RID: 403
	internal bool Enabled;

	// Token: 0x04000194 RID: 404
	[NonSerialized]
	private string reserved;

	// Token: 0x04000195 RID: 405
	internal LookupMode Info;

	// Token: 0x04000196 RID: 406
	internal ChangeDetails Change;
}
