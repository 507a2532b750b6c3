/*
 * Declares the full contract a device channel must implement, with no state of its own. Most
 * queries hand back their value wrapped in ValueErrorScope<T>, LoadList returns DefaultErrorScope,
 * and some members return a bare bool, int, string, PageLoader, RecordCache or nothing. The rest
 * are AddHandler/RemoveHandler pairs, one pair per EventSourceBase handler type, and the
 * argument's static type fixes at compile time which overload runs. The handler methods and
 * several get/set style members carry SpecialName, which only sets a metadata flag and does not
 * change how C# code calls them.
 */
using System;
using System.Collections;

public interface IDeviceChannel
{
	/// <summary>
	/// position is passed by ref, so the caller must pass an assigned int variable, and whatever
	/// the implementation writes to it is what the caller sees after the call; read it again before
	/// the next call instead of reusing an earlier copy.
	/// </summary>
	ValueErrorScope<string> ReadEntry(string text, ref int position);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChangedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChangedHandler handler);

	ValueErrorScope<string> GetName();

	ValueErrorScope<string> GetNameFor(string key);

	ValueErrorScope<string> GetTitle();

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CancelHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CancelHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChangedHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChangedHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ExpiredHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ExpiredHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	bool IsEnabled();

	[System.Runtime.CompilerServices.SpecialName]
	void SetEnabled(bool value);

	[System.Runtime.CompilerServices.SpecialName]
	PageLoader GetSettings();

	[System.Runtime.CompilerServices.SpecialName]
	void SetSettings(PageLoader settings);

	/// <summary>
	/// Takes a string key and an int index; FindItemAt takes the same pair of types, and GetRange
	/// adds a count after its start index.
	/// </summary>
	ValueErrorScope<string> GetValue(string key, int index);

	ValueErrorScope<string> FindItem(string key);

	ValueErrorScope<string> GetLabel();

	ValueErrorScope<bool> HasChanges();

	ValueErrorScope<string> FindItemAt(string key, int index);

	ValueErrorScope<string> GetRange(string key, int start, int count);

	/// <summary>
	/// Returns void, so unlike the surrounding queries no result or error value comes back from
	/// this call itself.
	/// </summary>
	void Refresh();

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChangeHandler3 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChangeHandler3 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChangeArgs handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChangeArgs handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChangedHandler4 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChangedHandler4 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CompletedHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CompletedHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.LoadedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.LoadedHandler handler);

	/// <summary>
	/// Returns ValueErrorScope&lt;bool&gt;, whereas ClientMessage.IsReady returns a bare bool; C#
	/// forbids two methods that differ only in return type, so a class implementing both interfaces
	/// must implement at least one of them explicitly. IPageSource.IsReady has this exact
	/// signature, so one public method can serve both.
	/// </summary>
	ValueErrorScope<bool> IsReady();

	/// <summary>
	/// index is a plain int, so negative values can reach the implementation; nothing in the
	/// signature limits the range.
	/// </summary>
	ValueErrorScope<bool> CheckIndex(int index);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.MessageHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.MessageHandler handler);

	ValueErrorScope<bool> IsOpen();

	ValueErrorScope<bool> IsLocked();

	ValueErrorScope<bool> IsVisible();

	[System.Runtime.CompilerServices.SpecialName]
	bool IsActive();

	[System.Runtime.CompilerServices.SpecialName]
	bool IsBusy();

	/// <summary>
	/// LookupMode names only 0 to 2, but any int can be cast to it, so a value such as
	/// (LookupMode)7 can also arrive here.
	/// </summary>
	ValueErrorScope<bool> CheckLevel(LookupMode mode);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.RecordReceivedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.RecordReceivedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ClosingHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ClosingHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.LoadingHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.LoadingHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CacheConfig handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CacheConfig handler);

	/// <summary>
	/// GetStringAt, GetLine and GetItemAt each take a single int index and give a wrapped string,
	/// so only their names tell them apart.
	/// </summary>
	ValueErrorScope<string> GetStringAt(int index);

	ValueErrorScope<string> GetLine(int index);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.DisposedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.DisposedHandler handler);

	ValueErrorScope<string> GetItemAt(int index);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChannelRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChannelRequest handler);

	/// <summary>
	/// Although it writes a value, it returns ValueErrorScope&lt;string&gt; like the getters, so
	/// the caller receives a string back from the write.
	/// </summary>
	ValueErrorScope<string> SetItem(int index, string value);

	/// <summary>
	/// SetItem's parameters plus a bool; SetFlag below takes the index and the bool without the
	/// string.
	/// </summary>
	ValueErrorScope<string> SetItemFlag(int index, string value, bool flag);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ErrorHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ErrorHandler handler);

	ValueErrorScope<string> GetTitleText();

	ValueErrorScope<string> GetCode(string key);

	ValueErrorScope<string> GetDetails();

	ValueErrorScope<string> SetFlag(int index, bool value);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CompletedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CompletedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CloseHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CloseHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ResultHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ResultHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	RecordCache GetConfig();

	[System.Runtime.CompilerServices.SpecialName]
	void SetConfig(RecordCache config);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.StartedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.StartedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CloseHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CloseHandler2 handler);

	ValueErrorScope<string> FindNamed(int index, string name);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CompleteHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CompleteHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ClosedHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ClosedHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.StateChangedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.StateChangedHandler handler);

	ValueErrorScope<string> GetDescription();

	ValueErrorScope<bool> IsFlagged();

	ValueErrorScope<bool> IsValid();

	ValueErrorScope<bool> IsComplete();

	/// <summary>
	/// The default for scope is compiled into each call site that leaves it out, so a change to the
	/// default here reaches callers only after they are rebuilt.
	/// </summary>
	ValueErrorScope<string> GetQualified(string name, string scope = "");

	ValueErrorScope<string> GetPath(string key);

	ValueErrorScope<string> GetAlias(string key);

	ValueErrorScope<string> FindPair(string first, string second);

	[System.Runtime.CompilerServices.SpecialName]
	int GetPriority();

	ValueErrorScope<string> GetSummary();

	/// <summary>
	/// Get, Find and Lookup each come in four shapes: an int id or a string key first, then either
	/// two Guids and a name or three strings. Guid is a struct, so those arguments can never be
	/// null.
	/// </summary>
	ValueErrorScope<string> GetRecord(int id, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> GetRecordByName(int id, string first, string second, string third);

	ValueErrorScope<string> GetRecordByKey(string key, string first, string second, string third);

	ValueErrorScope<string> GetRecordByGuid(string key, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> FindRecord(int id, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> FindRecordByName(int id, string first, string second, string third);

	ValueErrorScope<string> FindRecordByKey(string key, string first, string second, string third);

	ValueErrorScope<string> FindRecordByGuid(string key, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> LookupRecord(int id, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> LookupRecordByName(int id, string first, string second, string third);

	ValueErrorScope<string> LookupRecordByKey(string key, string first, string second, string third);

	ValueErrorScope<string> LookupRecordByGuid(string key, Guid primaryId, Guid secondaryId, string name);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.SavedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.SavedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ClosedHandler3 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ClosedHandler3 handler);

	ValueErrorScope<string> GetByTag(string tag);

	ValueErrorScope<string> GetByCode(string code);

	ValueErrorScope<string> GetStatus();

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ConfigRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ConfigRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ConfigReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ConfigReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.BaudRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.BaudRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.BaudReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.BaudReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ActivatedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ActivatedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.LoadState handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.LoadState handler);

	ValueErrorScope<string> GetByTitle(string title);

	/// <summary>
	/// CardResponse has no member for 0, yet 0 is its default, so a switch over the wrapped result
	/// needs a default branch to cover unnamed values.
	/// </summary>
	ValueErrorScope<CardResponse> GetOutcome(bool value);

	/// <summary>
	/// Apart from the handler methods, the only void member that takes arguments, so it returns
	/// nothing the caller can check.
	/// </summary>
	void ApplyChange(object sender, ReportField field, string value);

	ValueErrorScope<RecordCache> GetItems();

	ValueErrorScope<string[]> GetArray(string key);

	ValueErrorScope<RecordParser> GetAdapter(string key);

	ValueErrorScope<string> GetKey(string key);

	ValueErrorScope<string> GetVersion();

	ValueErrorScope<string> GetHost();

	ValueErrorScope<string> GetPort(string name);

	ValueErrorScope<string> GetUser();

	ValueErrorScope<string> GetPassword();

	ValueErrorScope<string> GetScoped(string name, string scope, int index);

	/// <summary>
	/// ArrayList holds its elements as object, so value types put into it are boxed and each
	/// element needs a cast when read back. This is the only member here that returns
	/// DefaultErrorScope instead of ValueErrorScope&lt;T&gt;.
	/// </summary>
	DefaultErrorScope LoadList(ArrayList items);

	/// <summary>
	/// GetBlock, GetTriple and GetPair take four, three and two ints; IPageSource declares a
	/// GetTriple taking three strings, so a class implementing both interfaces has two overloads,
	/// chosen by argument type.
	/// </summary>
	ValueErrorScope<string> GetBlock(int first, int second, int third, int fourth);

	ValueErrorScope<string> GetTriple(int first, int second, int third);

	ValueErrorScope<string> GetPair(int first, int second);

	ValueErrorScope<string> FindTriple(string key, int first, int second);

	ValueErrorScope<string> FindPairByName(string name, int index);

	ValueErrorScope<string> GetById(Guid id);

	ValueErrorScope<string> GetByName(string name);

	ValueErrorScope<string> GetFlagged(bool value);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.BufferRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.BufferRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.Callback handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.Callback handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.BufferReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.BufferReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.BufferStatus handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.BufferStatus handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChangedHandler5 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChangedHandler5 handler);

	ValueErrorScope<bool> IsConnected();

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CacheClock handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CacheClock handler);

	/// <summary>
	/// Shares CheckLevel's LookupMode parameter, so unnamed values cast from int can arrive here as
	/// well.
	/// </summary>
	ValueErrorScope<string> GetByLevel(LookupMode mode);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.CancelledHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.CancelledHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChecksumReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChecksumReply handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.FailedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.FailedHandler handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChecksumRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChecksumRequest handler);

	[System.Runtime.CompilerServices.SpecialName]
	void AddHandler(EventSourceBase.ChangeHandler2 handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveHandler(EventSourceBase.ChangeHandler2 handler);

	ValueErrorScope<string> GetLabelText();

	ValueErrorScope<string> GetByLabel(string label);

	ValueErrorScope<string> GetNotes();

	ValueErrorScope<string> SetNotes(bool value, string notes);

	/// <summary>
	/// ToggleFlag and FormatValue below are plain methods with unwrapped results, so neither passes
	/// its outcome through a ValueErrorScope.
	/// </summary>
	bool ToggleFlag(bool value);

	ValueErrorScope<bool> IsPending();

	ValueErrorScope<bool> CompareRange(int first, int second);

	ValueErrorScope<bool> IsInRange(int first, int second);

	ValueErrorScope<bool> IsAtIndex(int index);

	/// <summary>
	/// value is a long, so int data widens implicitly, while width remains an int that the
	/// signature allows to be negative.
	/// </summary>
	string FormatValue(string format, long value, int width);

	/// <summary>
	/// GetNested wraps PortBase.PortKind, a type nested in PortBase, while GetHandle and GetParent
	/// wrap PortBase itself; IPageSource's GetDeviceInfo, GetDeviceHandle and GetDeviceParent use
	/// the same three result types.
	/// </summary>
	ValueErrorScope<PortBase.PortKind> GetNested(string key);

	ValueErrorScope<PortBase> GetHandle(string key);

	ValueErrorScope<PortBase> GetParent(string key);

	ValueErrorScope<string> GetDifference(int first, int second);

	ValueErrorScope<string> GetNamedPair(int index, string first, string second);

	/// <summary>
	/// GetAt, GetBefore and GetAfter each take a single int index; nothing in their signatures
	/// bounds it at either end.
	/// </summary>
	ValueErrorScope<string> GetAt(int index);

	ValueErrorScope<string> GetBefore(int index);

	ValueErrorScope<string> GetAfter(int index);

	ValueErrorScope<string> GetCursor();

	ValueErrorScope<string> GetRelated(string key);

	/// <summary>
	/// Last of the wrapped bool queries; IsConnected, IsLocked and IsReady have identical
	/// signatures in IPageSource, so one public method for each of those names can serve both
	/// interfaces.
	/// </summary>
	ValueErrorScope<bool> IsOnline();
}
