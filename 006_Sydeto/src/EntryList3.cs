using System;
using System.Collections;

	public class EntryList3 : ArrayList
	{
		[NonSerialized]
		internal string Tag;
		public Entry3 AddEntry(int value1, int value2, int value3, int value4, int value5, int value6, string label)
		{
			Entry3 result = new Entry3(value1, value2, value3, value4, value5, value6, label);
			Add(result);
			return result;
		}
		/// <summary>
		/// Keeps entries with g() equal to code, d() within min..max inclusive, c() equal to group
		/// and e() strictly below limit.
		/// </summary>
		public EntryList3 Filter(int code, int limit, int min, int max, int group)
		{
			EntryList3 result = new EntryList3();
			foreach (Entry3 entry in this)
			{
				if (entry.g() != code)
				{
					continue;
				}
				if (entry.d() < min || entry.d() > max)
				{
					continue;
				}
				if (entry.c() != group)
				{
					continue;
				}
				if (entry.e() >= limit)
				{
					continue;
				}
				result.Add(entry);
			}
			return result;
		}
		/// <summary>
		/// The new list holds the same Entry3 objects, so changes to an entry show in both lists.
		/// </summary>
		public EntryList3 Copy()
		{
			EntryList3 result = new EntryList3();
			foreach (Entry3 entry in this)
			{
				result.Add(entry);
			}
			return result;
		}
		public EntryList3 FindByLabel(string label)
		{
			EntryList3 result = new EntryList3();
			foreach (Entry3 entry in this)
			{
				// Case-sensitive value comparison; a null label matches only null.
				if (entry.b() == label)
				{
					result.Add(entry);
				}
			}
			return result;
		}
		public EntryList3 FilterByCode(int code)
		{
			EntryList3 result = new EntryList3();
			foreach (Entry3 entry in this)
			{
				if (entry.f() == code)
				{
					result.Add(entry);
				}
			}
			return result;
		}
		/// <summary>
		/// For each entry whose h() is zero or more, the first entry in list order with a matching
		/// i() passes its f() to a(); an entry may match itself. Returns how many entries matched.
		/// </summary>
		public int MergeAll()
		{
			int count = 0;
			foreach (Entry3 entry in this)
			{
				if (entry.h() <= -1)
				{
					continue;
				}
				foreach (Entry3 other in this)
				{
					if (other.i() == entry.h())
					{
						entry.a(other.f());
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
