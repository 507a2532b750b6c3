using System;
using System.Collections;

	public class EntryList3 : ArrayList
	{
		[NonSerialized]
		internal string Tag;
		public SessionConfig AddEntry(int value1, int value2, int value3, int value4, int value5, int value6, string label)
		{
			SessionConfig result = new SessionConfig(value1, value2, value3, value4, value5, value6, label);
			Add(result);
			return result;
		}
		/// <summary>
		/// Keeps entries with Depth equal to code, Timeout within min..max inclusive, Port equal to
		/// group and Retries strictly below limit.
		/// </summary>
		public EntryList3 Filter(int code, int limit, int min, int max, int group)
		{
			EntryList3 result = new EntryList3();
			foreach (SessionConfig entry in this)
			{
				if (entry.Depth != code)
				{
					continue;
				}
				if (entry.Timeout < min || entry.Timeout > max)
				{
					continue;
				}
				if (entry.Port != group)
				{
					continue;
				}
				if (entry.Retries >= limit)
				{
					continue;
				}
				result.Add(entry);
			}
			return result;
		}
		/// <summary>
		/// The new list holds the same SessionConfig objects, so changes to an entry show in both
		/// lists.
		/// </summary>
		public EntryList3 Copy()
		{
			EntryList3 result = new EntryList3();
			foreach (SessionConfig entry in this)
			{
				result.Add(entry);
			}
			return result;
		}
		public EntryList3 FindByLabel(string label)
		{
			EntryList3 result = new EntryList3();
			foreach (SessionConfig entry in this)
			{
				// Case-sensitive value comparison; a null label matches only null.
				if (entry.Host == label)
				{
					result.Add(entry);
				}
			}
			return result;
		}
		public EntryList3 FilterByCode(int code)
		{
			EntryList3 result = new EntryList3();
			foreach (SessionConfig entry in this)
			{
				if (entry.Offset == code)
				{
					result.Add(entry);
				}
			}
			return result;
		}
		/// <summary>
		/// For each entry whose Height is zero or more, the first entry in list order whose Width
		/// matches passes its Offset to Limit; an entry may match itself. Returns how many entries
		/// matched.
		/// </summary>
		public int MergeAll()
		{
			int count = 0;
			foreach (SessionConfig entry in this)
			{
				if (entry.Height <= -1)
				{
					continue;
				}
				foreach (SessionConfig other in this)
				{
					if (other.Width == entry.Height)
					{
						entry.Limit = other.Offset;
						count++;
						break;
					}
				}
			}
			return count;
		}
		public EntryList3()
		{
		}
	}
