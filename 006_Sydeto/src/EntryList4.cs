using System;
using System.Collections;

/// <summary>
/// RecordCache's label entries: one PageDescriptor per entry record, its id in Start, its label in
/// Title and the record text in Author, which FilterByName matches as the other lists of
/// RecordCache match their record text.
/// </summary>
public class EntryList4 : ArrayList
{
	public PageDescriptor AddEntry(int id, int flags, string label, int size, int total, string record)
	{
		PageDescriptor entry = new PageDescriptor(id, flags, label, size, total, record);
		Add(entry);
		entry.ApplyFlags();
		return entry;
	}

	/// <summary>
	/// Gives each entry the Limit of the record whose Offset is the entry's id, as
	/// RecordList3.ApplyGroups does for its panels; records with a Limit of 0 or less are skipped.
	/// </summary>
	public void ImportRows(RecordList4 records)
	{
		foreach (SessionConfig record in records)
		{
			if (record.Limit > 0)
			{
				foreach (PageDescriptor entry in this)
				{
					if (entry.Start == record.Offset)
					{
						entry.Page = record.Limit;
					}
				}
			}
		}
	}

	/// <summary>
	/// The last entry with this label wins; 0 means none has it.
	/// </summary>
	public int GetIdByLabel(string label)
	{
		int result = 0;
		foreach (PageDescriptor entry in this)
		{
			if (entry.Title == label)
			{
				result = entry.Start;
			}
		}
		return result;
	}

	public int SetLabelById(int id, string label)
	{
		int result = 0;
		foreach (PageDescriptor entry in this)
		{
			if (entry.Start == id)
			{
				entry.Title = label;
				result = id;
			}
		}
		return result;
	}

	public EntryList4 CopyAll()
	{
		EntryList4 result = new EntryList4();
		foreach (PageDescriptor entry in this)
		{
			result.Add(entry);
		}
		return result;
	}

	public EntryList4 FilterByName(string record)
	{
		EntryList4 result = new EntryList4();
		foreach (PageDescriptor entry in this)
		{
			if (entry.Author == record)
			{
				result.Add(entry);
			}
		}
		return result;
	}
}
