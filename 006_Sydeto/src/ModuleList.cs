/*
 * Holds EntryItem objects in an ArrayList and looks them up or updates them by an integer id,
 * compared against each entry's ak() or, in the two UpdateMatching methods, against ae(), af() and
 * ag(). Every method walks the whole list and casts each element to EntryItem, so any other object
 * in the list throws InvalidCastException. The int-returning updaters use 0 as the not-found
 * result.
 */
using System;
using System.Collections;

public class ModuleList : ArrayList
{
	/// <summary>
	/// Serializers that honour NonSerialized skip this field.
	/// </summary>
	[NonSerialized]
	internal string label;

	public EntryItem AddModule(int value0, int value1, int value2, int value3, int value4, int value5, int value6, int value7, string text)
	{
		EntryItem item = new EntryItem(value0, value1, value2, value3, value4, value5, value6, value7, text);
		base.Add(item);
		item.a();
		return item;
	}

	public int Configure(string data, int id)
	{
		int result = 0;
		// There is no break, so every entry with this id is updated and the last one's ak() is
		// returned.
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			if (item.ak() == id)
			{
				// Reads the first eight characters as hex. "80000000" gives a negative int, and a
				// string shorter than eight characters throws.
				item.d(Convert.ToInt32(data.Substring(0, 8), 16));
				item.a();
				result = item.ak();
			}
		}
		return result;
	}

	public int UpdateMatching(int id, bool state)
	{
		int result = 0;
		// An id of 0 or less returns 0 without scanning.
		if (id > 0)
		{
			foreach (object obj in this)
			{
				EntryItem item = (EntryItem)obj;
				// Checks ae, af, then ag on each entry and stops at the first entry that matches
				// any of them.
				if (item.ae() == id)
				{
					item.p(state);
					result = id;
					break;
				}
				if (item.af() == id)
				{
					item.p(state);
					result = id;
					break;
				}
				if (item.ag() == id)
				{
					item.p(state);
					result = id;
					break;
				}
			}
		}
		return result;
	}

	public int UpdateMatchingKind(int id, bool state)
	{
		int result = 0;
		if (id > 0)
		{
			foreach (object obj in this)
			{
				EntryItem item = (EntryItem)obj;
				// Checks the fields in the reverse order, and each field has its own setter.
				if (item.ag() == id)
				{
					item.n(state);
					result = id;
					break;
				}
				if (item.af() == id)
				{
					item.m(state);
					result = id;
					break;
				}
				if (item.ae() == id)
				{
					item.j(state);
					result = id;
					break;
				}
			}
		}
		return result;
	}

	public ValueErrorScope<bool> ReadRelayState(int id, int index)
	{
		ValueErrorScope<bool> state = new ValueErrorScope<bool>();
		// Starts as error -1. A matching entry resets it to 0, and an index other than 0 or 1
		// leaves the error in place.
		state.Error.Report(-1, "Unable to read Relay state");
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			if (item.ak() == id && index == 0)
			{
				state.Value = item.y();
				state.Error.Report(0, "");
			}
			if (item.ak() == id && index == 1)
			{
				state.Value = item.x();
				state.Error.Report(0, "");
			}
		}
		return state;
	}

	public ValueErrorScope<bool> ReadInputState(int id, int index)
	{
		ValueErrorScope<bool> state = new ValueErrorScope<bool>();
		state.Error.Report(-1, "Unable to read Input state");
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			if (item.ak() == id && index == 0)
			{
				// When c() is false, it reports success with false instead of an error.
				if (item.c())
				{
					state.Value = item.w();
					state.Error.Report(0, "");
					continue;
				}
				state.Value = false;
				state.Error.Report(0, "");
				continue;
			}
			else if (item.ak() == id && index == 1)
			{
				if (item.b())
				{
					state.Value = item.v();
					state.Error.Report(0, "");
					continue;
				}
				state.Value = false;
				state.Error.Report(0, "");
			}
		}
		return state;
	}

	public ModuleList Clone()
	{
		// The label field is not copied to the new list.
		ModuleList list = new ModuleList();
		foreach (object obj in this)
		{
			EntryItem value = (EntryItem)obj;
			list.Add(value);
		}
		return list;
	}

	public ModuleList FilterByName(string name)
	{
		ModuleList list = new ModuleList();
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			if (item.ac() == name)
			{
				list.Add(item);
			}
		}
		return list;
	}

	public ModuleList FilterById(int id)
	{
		ModuleList list = new ModuleList();
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			if (item.ak() == id)
			{
				list.Add(item);
			}
		}
		return list;
	}

	public int FindIdByName(string name)
	{
		int result = 0;
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			// The last match wins, so a result of 0 cannot be told apart from an entry whose id is
			// 0.
			if (item.ad() == name)
			{
				result = item.ak();
			}
		}
		return result;
	}

	public int ApplyLabel(int id, string text)
	{
		int result = 0;
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			if (item.ak() == id)
			{
				item.b(text);
				result = id;
			}
		}
		return result;
	}

	/// <summary>
	/// Only id is read, and it returns id on a hit, otherwise 0.
	/// </summary>
	public int FindId(int id, int unused1, int unused2, bool unusedFlag)
	{
		int result = 0;
		foreach (object obj in this)
		{
			if (((EntryItem)obj).ak() == id)
			{
				result = id;
				break;
			}
		}
		return result;
	}

	public bool ContainsId(int id)
	{
		bool result = false;
		foreach (object obj in this)
		{
			EntryItem item = (EntryItem)obj;
			if (item.ak() == id)
			{
				result = true;
				break;
			}
		}
		return result;
	}
}
