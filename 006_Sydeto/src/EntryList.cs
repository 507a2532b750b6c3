/*
 * Holds parsed entries and numbered, named items in ArrayList-based collections. AddEntry and
 * AddItem build an element from raw values, append it and return it so the caller can keep working
 * with it. An Entry stores its single offset in either the start or the end slot, chosen by the
 * enabled flag, and turns a hexadecimal timestamp string into a DateTime counted in seconds from a
 * fixed base date.
 */
using System;
using System.Collections;

public class EntryList : ArrayList
{
	[NonSerialized]
	internal string Tag;

	public Entry AddEntry(int id, int offset, string timestamp, int level, int column, int line, int weight, bool isEnabled)
	{
		// The constructor parses the timestamp, so a string that is not hexadecimal throws here
		// and nothing is added to the list.
		Entry entry = new Entry(id, offset, timestamp, level, column, line, weight, isEnabled);
		Add(entry);
		return entry;
	}

	/// <summary>
	/// Makes a shallow copy: the new list holds the same Entry objects, and Tag is not carried
	/// over.
	/// </summary>
	public EntryList CopyList()
	{
		EntryList list = new EntryList();
		foreach (Entry entry in this)
		{
			list.Add(entry);
		}
		return list;
	}
}

public class Entry
{
	private int id;

	private bool isEnabled;

	private int startOffset;

	private int endOffset;

	private DateTime timestamp;

	private int level;

	private int column;

	private int line;

	private int weight;

	[NonSerialized]
	internal string Label;

	public Entry(int id, int offset, string timestamp, int level, int column, int line, int weight, bool isEnabled)
	{
		Id = id;
		// Only one slot receives the offset; the other is set to -1 to show it is unused.
		if (isEnabled)
		{
			EndOffset = offset;
			StartOffset = -1;
		}
		else
		{
			EndOffset = -1;
			StartOffset = offset;
		}
		Timestamp = ParseTimestamp(timestamp);
		Level = level;
		Column = column;
		Line = line;
		Weight = weight;
		IsEnabled = isEnabled;
	}

	public int Id
	{
		get { return id; }
		set { id = value; }
	}

	public bool IsEnabled
	{
		get { return isEnabled; }
		set { isEnabled = value; }
	}

	public int StartOffset
	{
		get { return startOffset; }
		set { startOffset = value; }
	}

	public int EndOffset
	{
		get { return endOffset; }
		set { endOffset = value; }
	}

	public DateTime Timestamp
	{
		get { return timestamp; }
		set { timestamp = value; }
	}

	public int Level
	{
		get { return level; }
		set { level = value; }
	}

	public int Column
	{
		get { return column; }
		set { column = value; }
	}

	public int Line
	{
		get { return line; }
		set { line = value; }
	}

	public int Weight
	{
		get { return weight; }
		set { weight = value; }
	}

	internal static DateTime ParseTimestamp(string str)
	{
		DateTime dateTime = new DateTime(2007, 1, 1);
		// The hex value counts seconds, and one second is 10,000,000 ticks, so "3C" gives 60
		// seconds, or 600,000,000 ticks, which is one minute after the base date.
		long ticks = Convert.ToInt32(str, 16);
		ticks *= 10000000L;
		ticks += dateTime.Ticks;
		return new DateTime(ticks);
	}
}

public class ItemList2 : ArrayList
{
	[NonSerialized]
	internal string Tag;

	public Item AddItem(int number, string name)
	{
		Item item = new Item(number, name);
		Add(item);
		return item;
	}
}

public class Item
{
	private int number;

	private string name;

	[NonSerialized]
	internal string Note;

	public Item(int number, string name)
	{
		Number = number;
		Name = name;
	}

	public int Number
	{
		get { return number; }
		set { number = value; }
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}
}
