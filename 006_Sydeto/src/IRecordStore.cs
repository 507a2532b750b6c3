/// <summary>
/// Store contract whose item operations work by name or id; it declares Dispose without extending
/// IDisposable, so a using statement won't accept a variable typed IRecordStore.
/// </summary>
public interface IRecordStore
{
	void Dispose();

	[System.Runtime.CompilerServices.SpecialName]
	DeviceList GetReader();

	EntryList4 GetWriter();

	[System.Runtime.CompilerServices.SpecialName]
	PageEntryList GetStream();

	void CopyItem(string source, string target);

	int CountItems(string name);

	RecordList4 GetIndex();

	void RemoveItem(string name);

	int FindItem(int id, string name);

	void RenameItem(string name, int id);
}
