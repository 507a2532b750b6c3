using System;

/// <summary>
/// A header record of RecordParser (RecordList2): EntityBase holds its index, its two-character
/// type code and the record text; the title, the item's GUID, its two timestamps and the enabled
/// flag are its own.
/// </summary>
public class ContentRecord : EntityBase
{
	// The codes that RecordParser reads as short records, whose title is a number.
	private static readonly string[] NumericCodes = { "05", "06", "07", "08", "09", "0A", "0C", "0D", "0F", "10", "11", "12", "13", "14", "15", "16" };

	public ContentRecord()
	{
	}

	public ContentRecord(int number, string code, string title, Guid identifier, DateTime createdAt, DateTime updatedAt, bool isEnabled, string record)
	{
		SetId(number);
		SetTitle(code);
		Title = title;
		Identifier = identifier;
		CreatedAt = createdAt;
		UpdatedAt = updatedAt;
		IsEnabled = isEnabled;
		SetLabel(record);
	}

	public string Title { get; set; }

	public Guid Identifier { get; set; }

	public DateTime CreatedAt { get; set; }

	public DateTime UpdatedAt { get; set; }

	public bool IsEnabled { get; set; }

	/// <summary>
	/// The long records, F0 to F5, whose title is 16 characters kept as they are.
	/// </summary>
	public bool IsFunctionKey()
	{
		string code = GetTitle();
		return code != null && code.ToUpper().StartsWith("F");
	}

	public bool IsNumericCode()
	{
		return Array.IndexOf(NumericCodes, GetTitle()?.ToUpper()) >= 0;
	}
}
