/*
 * Declares a second large query contract, covering availability, entries, configuration, ports,
 * modes and devices, and holds no state of its own. Nearly every member returns its value inside
 * ValueErrorScope<T>; GetSession and OpenSession return DefaultErrorScope, and GetRetryCount,
 * SetDebug and IsDebug return bare values. Several members share their exact signatures with
 * IDeviceChannel (IsReady, IsConnected, IsLocked), so a class implementing both can satisfy each
 * with one method, while IsBusy has a different return type in the two interfaces.
 */
using System;

public interface IPageSource
{
	ValueErrorScope<bool> IsAvailable();

	ValueErrorScope<bool> IsSupported(int feature);

	ValueErrorScope<bool> IsEnabledState();

	ValueErrorScope<int> GetCount();

	ValueErrorScope<bool> IsReadOnly();

	ValueErrorScope<bool> IsHidden();

	/// <summary>
	/// GetOutcomeFor and GetOutcome wrap a CardResponse, whose default value 0 names no member.
	/// </summary>
	ValueErrorScope<CardResponse> GetOutcomeFor(bool value);

	ValueErrorScope<CardResponse> GetOutcome();

	ValueErrorScope<RecordParser> GetDevice(string name);

	ValueErrorScope<RecordParser> GetDeviceById(Guid id);

	/// <summary>
	/// The same twelve-method grid as IDeviceChannel's record lookups, but the suffixes map to
	/// different shapes: here the plain name takes three strings, while IDeviceChannel.GetRecord
	/// takes two Guids and a name.
	/// </summary>
	ValueErrorScope<string> GetEntry(int id, string first, string second, string third);

	ValueErrorScope<string> GetEntryById(int id, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> GetEntryByKey(string key, string first, string second, string third);

	ValueErrorScope<string> GetEntryByGuid(string key, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> FindEntry(int id, string first, string second, string third);

	ValueErrorScope<string> FindEntryById(int id, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> FindEntryByKey(string key, string first, string second, string third);

	ValueErrorScope<string> FindEntryByGuid(string key, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> LookupEntry(int id, string first, string second, string third);

	ValueErrorScope<string> LookupEntryById(int id, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> LookupEntryByKey(string key, string first, string second, string third);

	ValueErrorScope<string> LookupEntryByGuid(string key, Guid primaryId, Guid secondaryId, string name);

	ValueErrorScope<string> GetText(string key);

	ValueErrorScope<string[]> GetTextList(string key);

	ValueErrorScope<string> GetLocalName(string name);

	ValueErrorScope<string> GetLocation();

	ValueErrorScope<string> GetSerial(string name);

	ValueErrorScope<string> GetModel(string name);

	ValueErrorScope<string> GetVendor(string name);

	/// <summary>
	/// A bare int marked SpecialName, unlike GetTimeout below, which wraps its int.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	int GetRetryCount();

	ValueErrorScope<ContentRecord> GetMode(string name);

	ValueErrorScope<int> GetTimeout();

	/// <summary>
	/// The default for defaultValue is compiled into callers that leave it out, so a change to it
	/// here reaches them only after they are rebuilt.
	/// </summary>
	ValueErrorScope<string> GetConfigValue(string key, string defaultValue = "");

	ValueErrorScope<string> GetFirmware();

	ValueErrorScope<string> GetChecksum(string data);

	DefaultErrorScope GetSession(string name);

	DefaultErrorScope OpenSession();

	/// <summary>
	/// SetDebug and IsDebug return bare bools with no error wrapper.
	/// </summary>
	bool SetDebug(bool value);

	bool IsDebug();

	ValueErrorScope<bool> IsConnected();

	ValueErrorScope<bool> IsAuthorized();

	ValueErrorScope<bool> IsReady();

	/// <summary>
	/// Any int cast to LookupMode can arrive here, not only None, Read and Write.
	/// </summary>
	ValueErrorScope<bool> CanUseLevel(LookupMode mode);

	ValueErrorScope<bool> IsBusy();

	ValueErrorScope<string> GetLog();

	/// <summary>
	/// port is a ushort, 0 to 65535. An int constant within that range converts implicitly, but an
	/// int variable needs a cast, and unchecked((ushort)70000) wraps to 4464.
	/// </summary>
	ValueErrorScope<string> GetPortValue(string name, string key, ushort port);

	ValueErrorScope<string> GetPortRange(string name, string key, ushort port, int count);

	ValueErrorScope<string> SetPort(string name, ushort port);

	ValueErrorScope<string> ClearPort(string name, ushort port);

	ValueErrorScope<bool> IsLinked();

	ValueErrorScope<bool> IsSecure();

	ValueErrorScope<bool> IsEncrypted();

	ValueErrorScope<bool> IsCompressed();

	ValueErrorScope<bool> IsLocked();

	ValueErrorScope<bool> IsFrozen();

	ValueErrorScope<bool> IsExpired();

	ValueErrorScope<bool> IsRevoked();

	ValueErrorScope<string> GetSignature();

	ValueErrorScope<RecordData> GetVersionInfo();

	/// <summary>
	/// short spans -32768 to 32767, so larger int values need an explicit cast, which can wrap.
	/// </summary>
	ValueErrorScope<string> GetShortValue(short value);

	/// <summary>
	/// Six consecutive members keyed by LookupMode; SetByMode and ResetByMode take the same mode
	/// and string pair.
	/// </summary>
	ValueErrorScope<string> GetByMode(LookupMode mode);

	ValueErrorScope<string> SetByMode(LookupMode mode, string value);

	ValueErrorScope<string> ResetByMode(LookupMode mode, string value);

	ValueErrorScope<bool> IsInMode(LookupMode mode);

	ValueErrorScope<string> GetModeName(LookupMode mode);

	ValueErrorScope<string> GetModeValue(LookupMode mode, int index);

	/// <summary>
	/// In a class implementing both interfaces this overloads IDeviceChannel.GetTriple(int, int,
	/// int), and three string arguments select this one.
	/// </summary>
	ValueErrorScope<string> GetTriple(string first, string second, string third);

	ValueErrorScope<string> GetPairValue(string first, string second);

	ValueErrorScope<bool> HasPair(string first, string second);

	ValueErrorScope<string> GetPairOrDefault(string first, string second);

	ValueErrorScope<string> GetOption(string name);

	ValueErrorScope<string> GetOptions();

	/// <summary>
	/// The defaults for flag and value are compiled into call sites, so a call that passes only
	/// name sends false and 0.
	/// </summary>
	ValueErrorScope<string> BuildOption(string name, bool flag = false, int value = 0);

	ValueErrorScope<string> GetSummaryText();

	ValueErrorScope<string> GetNote(string key);

	/// <summary>
	/// There are four bools in a row here and six in the extended form, split by text4, so
	/// positional calls can put them in the wrong order without any compile error; named arguments
	/// such as flag3: true prevent that.
	/// </summary>
	ValueErrorScope<string> BuildRecord(string name, long id, int first, int second, string text1, string text2, string text3, bool flag1, bool flag2, bool flag3, bool flag4);

	ValueErrorScope<string> BuildExtendedRecord(string name, long id, int first, int second, string text1, string text2, string text3, bool flag1, bool flag2, bool flag3, string text4, bool flag4, bool flag5, bool flag6);

	ValueErrorScope<PortBase.PortKind> GetDeviceInfo(string name);

	ValueErrorScope<string> GetDeviceName(string name);

	ValueErrorScope<PortBase> GetDeviceHandle(string name);

	ValueErrorScope<string> GetDeviceTag(string name);

	ValueErrorScope<PortBase> GetDeviceParent(string name);

	ValueErrorScope<string> GetDeviceList();

	ValueErrorScope<string> GetDeviceState();

	ValueErrorScope<string> GetDeviceStatus();

	ValueErrorScope<string> GetDeviceInfoText();

	ValueErrorScope<bool> IsDeviceOnline();

	ValueErrorScope<bool> IsDeviceReady();

	ValueErrorScope<bool> IsDeviceBusy();

	ValueErrorScope<string> GetDeviceLabel(string name);

	ValueErrorScope<string> GetDeviceSummary();

	ValueErrorScope<string> GetDeviceAt(int index);

	ValueErrorScope<bool> HasDevice(string name);

	ValueErrorScope<bool> HasDeviceTag(string tag);

	ValueErrorScope<bool> HasAnyDevice();

	ValueErrorScope<bool> HasDeviceIndex(int index);

	ValueErrorScope<bool> HasDeviceName(string name);

	ValueErrorScope<bool> HasDeviceHandle(int handle);

	ValueErrorScope<string> GetDevicePair(string first, string second);

	ValueErrorScope<string> GetDeviceCode(string name);

	ValueErrorScope<string> GetDeviceText();

	ValueErrorScope<string> SetDeviceFlag(int index, bool value);

	/// <summary>
	/// kind is a plain int, so the signature puts no limit on which values are passed.
	/// </summary>
	ValueErrorScope<int> GetDeviceCount(int kind);

	/// <summary>
	/// HasDeviceIndex and IsDeviceAt both take an int index and wrap a bool, so only their names
	/// tell them apart.
	/// </summary>
	ValueErrorScope<bool> IsDeviceAt(int index);
}
