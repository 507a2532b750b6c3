/*
 * Describes a page by its start, size, total, page number, flag word, title and author, and keeps
 * lists of page entries. No constructor sets the four boolean states; they come from Flags only
 * when ApplyFlags runs, so Flags must be set first. PageEntryList is an ArrayList whose helpers
 * create entries, copy the list or pick entries by name, and the copy and filter helpers each
 * return a new list.
 */
using System;
using System.Collections;

public class PageDescriptor
{
	private int page;

	private int start;

	private int size;

	private int total;

	private int flags;

	private string title;

	private string author;

	[NonSerialized]
	internal string note;

	private bool isLocked;

	private bool isHidden;

	private bool isDirty;

	private bool isPublished;

	public PageDescriptor(int start, int flags, string title, int size, int total, string author)
	{
		Start = start;
		Flags = flags;
		Title = title;
		Author = author;
		Size = size;
		Total = total;
		Page = 0;
	}

	public PageDescriptor(int start, int size, int total, int page)
	{
		Start = start;
		Flags = 0;
		Title = "";
		Author = "";
		Size = size;
		Total = total;
		Page = page;
	}

	/// <summary>
	/// Leaves the numbers at zero, the strings null and the states false.
	/// </summary>
	public PageDescriptor()
	{
	}

	public int Page
	{
		get
		{
			return page;
		}
		set
		{
			page = value;
		}
	}

	public int Start
	{
		get
		{
			return start;
		}
		set
		{
			start = value;
		}
	}

	public int Size
	{
		get
		{
			return size;
		}
		set
		{
			size = value;
		}
	}

	public int Total
	{
		get
		{
			return total;
		}
		set
		{
			total = value;
		}
	}

	public int Flags
	{
		get
		{
			return flags;
		}
		set
		{
			flags = value;
		}
	}

	public string Title
	{
		get
		{
			return title;
		}
		set
		{
			title = value;
		}
	}

	public string Author
	{
		get
		{
			return author;
		}
		set
		{
			author = value;
		}
	}

	public bool IsLocked
	{
		get
		{
			return isLocked;
		}
		set
		{
			isLocked = value;
		}
	}

	public bool IsHidden
	{
		get
		{
			return isHidden;
		}
		set
		{
			isHidden = value;
		}
	}

	public bool IsDirty
	{
		get
		{
			return isDirty;
		}
		set
		{
			isDirty = value;
		}
	}

	public bool IsPublished
	{
		get
		{
			return isPublished;
		}
		set
		{
			isPublished = value;
		}
	}

	public void ApplyFlags()
	{
		// Each bit is tested on its own, so bits 1, 2, 8 and 16 set locked, hidden, dirty and
		// published; with Flags = 9, only IsLocked and IsDirty become true.
		IsLocked = (Flags & 1) == 1;
		IsHidden = (Flags & 2) == 2;
		IsDirty = (Flags & 8) == 8;
		IsPublished = (Flags & 0x10) == 16;
	}
}
public class PageEntryList : ArrayList
{
	[NonSerialized]
	internal string label;

	public PageEntry CreateEntry(int id, int type, int group, int slot, int value, string name)
	{
		PageEntry entry = new PageEntry(id, type, group, slot, value, name);
		Add(entry);
		return entry;
	}

	public PageEntryList CopyEntries()
	{
		// The new list holds this list's items in the same order.
		PageEntryList copy = new PageEntryList();
		foreach (PageEntry entry in this)
		{
			copy.Add(entry);
		}
		return copy;
	}

	public PageEntryList FilterByName(string name)
	{
		PageEntryList result = new PageEntryList();
		foreach (PageEntry entry in this)
		{
			// String == is case-sensitive and ordinal, and a null name matches only entries whose
			// name is null.
			if (entry.GetName() == name)
			{
				result.Add(entry);
			}
		}
		return result;
	}

	public PageEntryList()
	{
	}
}
