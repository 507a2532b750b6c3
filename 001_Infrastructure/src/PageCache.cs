/*
 * Holds a plain record of cache-related settings and counters, exposing each private field through
 * a get/set property with no validation or side effects. Nothing in the class updates the counters
 * itself; callers set every value, and ToString builds a text summary from six of them.
 */
using System;
using Sydeto.P10if;

public class PageCache
{
	private int capacity;

	private int version;

	private int offset;

	private eFobType kind;

	private int limit;

	private int hits;

	private int misses;

	private string path;

	private ExportStatus page;

	private int priority;

	private int size;

	private int age;

	private int generation;

	private int slots;

	private string key;

	private bool isPinned;

	/// <summary>
	/// Marked to be skipped by serializers that honor NonSerialized, and has no property wrapper,
	/// unlike the other fields.
	/// </summary>
	[NonSerialized]
	internal string Label;

	public int Capacity
	{
		get { return capacity; }
		set { capacity = value; }
	}

	public int Version
	{
		get { return version; }
		set { version = value; }
	}

	public int Offset
	{
		get { return offset; }
		set { offset = value; }
	}

	public eFobType Kind
	{
		get { return kind; }
		set { kind = value; }
	}

	public int Limit
	{
		get { return limit; }
		set { limit = value; }
	}

	public int Hits
	{
		get { return hits; }
		set { hits = value; }
	}

	public int Misses
	{
		get { return misses; }
		set { misses = value; }
	}

	public string Path
	{
		get { return path; }
		set { path = value; }
	}

	public ExportStatus Page
	{
		get { return page; }
		set { page = value; }
	}

	public int Priority
	{
		get { return priority; }
		set { priority = value; }
	}

	public int Size
	{
		get { return size; }
		set { size = value; }
	}

	public int Age
	{
		get { return age; }
		set { age = value; }
	}

	public int Generation
	{
		get { return generation; }
		set { generation = value; }
	}

	public int Slots
	{
		get { return slots; }
		set { slots = value; }
	}

	public string Key
	{
		get { return key; }
		set { key = value; }
	}

	public bool IsPinned
	{
		get { return isPinned; }
		set { isPinned = value; }
	}

	public override string ToString()
	{
		// The same shift and encoded text feed every DecodeString call below, so each call gets
		// identical arguments.
		int shift = 6;
		string text = "HX1CLF2K0M76R2OZB84CHP8XC6CQMSHLQSKGS0ISPXGQOKR1IU7F5JNTV29I";
		// Interleaves decoded segments with Age, Generation, Kind, Slots, Capacity and Path; the
		// other fields are left out of the text.
		return $"{EnabledGate.DecodeString("", shift, text)}{Age}{EnabledGate.DecodeString("", shift, text)}{Generation}{EnabledGate.DecodeString("", shift, text)}{Kind}{EnabledGate.DecodeString("", shift, text)}{Slots}{EnabledGate.DecodeString("", shift, text)}{Capacity}{EnabledGate.DecodeString("", shift, text)}{Path}";
	}
}
