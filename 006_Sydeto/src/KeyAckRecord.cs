/*
 * Turns a key acknowledgement string into numbered entries, with derived classes supplying the
 * offsets, lengths, slot layouts and per-record parsing, and SetLabel fixing the order of steps.
 * The constructor creates an empty entry list, runs SetLabel on the key, then calls SetLength with
 * the slot count. SetLabel compares the plain and crypt slot layouts built from the key. Then,
 * depending on CanAcknowledge and IsKeyReady, it sets an audit-trail count and parses fixed-size
 * records, and sets an error count. It then calls Finish and passes each stored entry to
 * WriteEntry. Helpers map code digits to letters, fit text to a width and turn hex second counts
 * into DateTime values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public abstract class KeyAckRecord : RecordBase
{
	/// <summary>
	/// The values are bits, so Primary and Secondary combined give 3, and None is 0.
	/// </summary>
	[Flags]
	public enum KeyAckFlags
	{
		None=0,
		Primary=1,
		Secondary=2,
	}

	/// <summary>
	/// Pairs of a position (First) and an entry, which SetLabel passes to WriteEntry in list order.
	/// ParseEntries replaces the list, so anything in it before parsing is dropped.
	/// </summary>
	public List<Pair<int, KeyAckEntry>> Entries;
	/// <summary>
	/// The raw key last passed to SetLabel. It is stored before the slot check, so it is kept even
	/// when that check stops processing.
	/// </summary>
	protected string SourceKey;

	private int version;

	private string identifier;

	[NonSerialized()]
	internal string Payload;

	protected abstract bool CanAcknowledge();
	protected abstract bool IsKeyReady();
	protected abstract int GetPlainOffset(string key);
	protected abstract int GetCryptOffset(string key);
	protected abstract int GetKeyLength();
	protected abstract int GetEntryCount();
	protected abstract KeyAckSlot CreatePlainSlot(string key);
	protected abstract KeyAckSlot CreateCryptSlot(string key);
    protected abstract int GetSlotCount();
    protected abstract void ProcessRecord(string record);
    protected abstract void Finish();
    protected abstract void WriteEntry(int position, KeyAckEntry entry);
    protected abstract PortBase.PortKind CreateResult();
    /// <summary>
    /// Starts at -1; nothing in this class changes it.
    /// </summary>
    protected int Index = -1;

	/// <summary>
	/// Abstract members called from here run before any derived constructor body, so overrides must
	/// not depend on state that body sets. Entries is created first so that an early return from
	/// SetLabel still leaves an empty, non-null list.
	/// </summary>
	protected KeyAckRecord(string key)
	{
        Entries = new List<Pair<int, KeyAckEntry>>();
	    SetLabel(key);
		SetLength(this.GetSlotCount());
	}

	protected string ParseCode(string text)
	{
		try
		{
			char letter = (char)(0x40 + int.Parse(text.Substring(0, 1)));
			return letter + text.Substring(1, 1);
		}
		catch
		{
			return string.Empty;
		}
	}

	public override void SetLabel(string value)
	{
		SourceKey = value;

		// Both slot layouts come from the same key so the comparer can check them property by
		// property. When TryGetDifferingProperty returns false, a message naming the property goes
		// to SetIdentifier, and nothing is parsed, finished or written.
		KeyAckSlot cryptSlot = this.CreateCryptSlot(value);
		KeyAckSlot plainSlot = this.CreatePlainSlot(value);

		string property;
		if (!new PropertyComparer().TryGetDifferingProperty(plainSlot, cryptSlot, out property))
		{
            this.SetIdentifier(String.Format("Plain and cryted Key Acks differ. Property '{0}' does not match.",property));
            return;
		}

	    if (this.CanAcknowledge())
		{
			// The plain offset becomes the audit-trail count that ParseEntries uses as its loop
			// bound, so it must be set first. Substring throws if GetKeyLength is larger than the
			// key length.
			SetAuditTrailCount(this.GetPlainOffset(value));
			this.ParseEntries(value.Substring(this.GetKeyLength()));
		}

		// This check is separate from CanAcknowledge, so either count, both or neither may be set.
		if (this.IsKeyReady())
			SetErrorCount(this.GetCryptOffset(value));

		// Finish runs after parsing and before any WriteEntry call, whether or not either branch
		// above ran.
		this.Finish();

		if (Entries == null)
			return;

		foreach (Pair<int, KeyAckEntry> entry in Entries)
			this.WriteEntry(entry.First, entry.Second);
	}

	/// <summary>
	/// CreateResult is called on every call; nothing is cached.
	/// </summary>
	public override PortBase.PortKind GetKind()
	{
	    return this.CreateResult();
	}

	/// <summary>
	/// ProcessRecord is called audit-trail-count times, each time with the unread remainder. The
	/// remainder moves on by the entry size only while enough characters are left. With 25
	/// characters, size 10 and a count of 4, the calls get the text from offsets 0, 10, 20 and 20
	/// again, because the 5-character tail is never cut.
	/// </summary>
	private void ParseEntries(string records)
	{
		this.Entries = new List<Pair<int, KeyAckEntry>>();
		int size = this.GetEntryCount();
        for (int count=0;count<GetAuditTrailCount();count++)
        {
			ProcessRecord(records);
            if (records.Length >= size)
                records = records.Substring(size);
		}
	}

    /// <summary>
    /// Text longer than length is cut to its first length characters. Text of that length or
    /// shorter goes to TextFormatter.Center. Null text throws.
    /// </summary>
    protected string TruncateTo(string text, int length)
    {
        if (text.Length > length)
            return text.Substring(0, length);
        return TextFormatter.Center(text, length);
    }

	/// <summary>
	/// Reads the text as a hex count of seconds after the fixed epoch set below. For example, "3C"
	/// is 60 seconds, which is 600,000,000 ticks, or one minute after the epoch.
	/// </summary>
	protected DateTime ParseTimestamp(string text)
	{
		long ticks = 0;

		DateTime epoch = default(DateTime);

		epoch = new DateTime(2007, 1, 1);
		// Base-16 Convert.ToInt32 reads up to eight hex digits as a signed 32-bit value, so
		// "FFFFFFFF" gives -1, one second before the epoch. Longer text or non-hex characters
		// throw.
		ticks = Convert.ToInt32(text, 16);
		ticks *= 10000000;
		ticks += epoch.Ticks;

		return new DateTime(ticks);
	}

	/// <summary>
	/// Inside this class, only the slot-mismatch path in SetLabel sets this value, but the setter
	/// is public.
	/// </summary>
	public string GetIdentifier()
	{
		return this.identifier;
	}

	public void SetIdentifier(string value)
	{
		this.identifier = value;
	}

	/// <summary>
	/// A holder for layout numbers, built once for the plain form and once for the crypt form so
	/// that PropertyComparer can report the first property that differs.
	/// </summary>
	protected class KeyAckSlot
	{
		private int start;

		private int length;

		private int position;

		private int mark;

		private int span;

		private int step;

		private int limit;

		private int cursor;

		private int total;

		[NonSerialized()]
		internal string Note;

		public int GetStart()
		{
			return this.start;
		}

		public void SetStart(int value)
		{
			this.start = value;
		}

		public int GetLength()
		{
			return this.length;
		}

		public void SetLength(int value)
		{
			this.length = value;
		}

		public int GetPosition()
		{
			return this.position;
		}

		public void SetPosition(int value)
		{
			this.position = value;
		}

		public int GetMark()
		{
			return this.mark;
		}

		public void SetMark(int value)
		{
			this.mark = value;
		}

		public int GetSpan()
		{
			return this.span;
		}

		public void SetSpan(int value)
		{
			this.span = value;
		}

		public int GetStep()
		{
			return this.step;
		}

		public void SetStep(int value)
		{
			this.step = value;
		}

		public int GetLimit()
		{
			return this.limit;
		}

		public void SetLimit(int value)
		{
			this.limit = value;
		}

		public int GetCursor()
		{
			return this.cursor;
		}

		public void SetCursor(int value)
		{
			this.cursor = value;
		}

		public int GetTotal()
		{
			return this.total;
		}

		public void SetTotal(int value)
		{
			this.total = value;
		}
	}

	protected int GetVersion()
	{
		return this.version;
	}

	protected void SetVersion(int value)
	{
		this.version = value;
	}

	/// <summary>
	/// A holder for one parsed entry's fields. SetLabel passes it to WriteEntry together with its
	/// position from the pair.
	/// </summary>
	public class KeyAckEntry
	{
		public enum KeyAckState
		{
			Pending=0,
			Sent=1,
			Confirmed=2,
		}

		private bool acknowledged;

		private bool verified;

		private int code;

		private int index;

		private string key;

		private string entryValue;

		private DateTime timestamp;

		private string comment;

		private int rank;

		private int weight;

		private int batch;

		private int slot;

		private int priority;

		private int retries;

		private int attempts;

		private int sequence;

		private bool expired;

		private string remark;

		private string detail;

		private string hint;

		private string footnote;

		private KeyAckState stage;

		[NonSerialized()]
		internal string Owner;

		public bool GetAcknowledged()
		{
			return this.acknowledged;
		}

		public void SetAcknowledged(bool value)
		{
			this.acknowledged = value;
		}

		public bool GetVerified()
		{
			return this.verified;
		}

		public void SetVerified(bool value)
		{
			this.verified = value;
		}

		public int GetCode()
		{
			return this.code;
		}

		public void SetCode(int value)
		{
			this.code = value;
		}

		public int GetIndex()
		{
			return this.index;
		}

		public void SetIndex(int value)
		{
			this.index = value;
		}

		public string GetKey()
		{
			return this.key;
		}

		public void SetKey(string value)
		{
			this.key = value;
		}

		public string GetValue()
		{
			return this.entryValue;
		}

		public void SetValue(string value)
		{
			this.entryValue = value;
		}

		public DateTime GetTimestamp()
		{
			return this.timestamp;
		}

		public void SetTimestamp(DateTime value)
		{
			this.timestamp = value;
		}

		public string GetComment()
		{
			return this.comment;
		}

		public void SetComment(string value)
		{
			this.comment = value;
		}

		public int GetRank()
		{
			return this.rank;
		}

		public void SetRank(int value)
		{
			this.rank = value;
		}

		public int GetWeight()
		{
			return this.weight;
		}

		public void SetWeight(int value)
		{
			this.weight = value;
		}

		public int GetBatch()
		{
			return this.batch;
		}

		public void SetBatch(int value)
		{
			this.batch = value;
		}

		public int GetSlot()
		{
			return this.slot;
		}

		public void SetSlot(int value)
		{
			this.slot = value;
		}

		public int GetPriority()
		{
			return this.priority;
		}

		public void SetPriority(int value)
		{
			this.priority = value;
		}

		public int GetRetries()
		{
			return this.retries;
		}

		public void SetRetries(int value)
		{
			this.retries = value;
		}

		public int GetAttempts()
		{
			return this.attempts;
		}

		public void SetAttempts(int value)
		{
			this.attempts = value;
		}

		public int GetSequence()
		{
			return sequence;
		}

		public void SetSequence(int value)
		{
			sequence = value;
		}

		public bool GetExpired()
		{
			return this.expired;
		}

		public void SetExpired(bool value)
		{
			this.expired = value;
		}

		public string GetRemark()
		{
			return this.remark;
		}

		public void SetRemark(string value)
		{
			this.remark =value;
		}

		public string GetDetail()
		{
			return this.detail;
		}

		public void SetDetail(string value)
		{
			this.detail = value;
		}

		public string GetHint()
		{
			return this.hint;
		}

		public void SetHint(string value)
		{
			this.hint = value;
		}

		public string GetFootnote()
		{
			return this.footnote;
		}

		public void SetFootnote(string value)
		{
			this.footnote = value;
		}

		public KeyAckState GetStage()
		{
			return this.stage;
		}

		public void SetStage(KeyAckState value)
		{
			this.stage = value;
		}
	}
}
