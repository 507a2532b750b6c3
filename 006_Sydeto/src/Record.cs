using System;

/// <summary>
/// One slot of a device block, as RecordCache keeps it in Entries: its position in Entries, the
/// slot's id, when it was read, its flags, kind, group and value.
/// </summary>
public class Record
{
	public Record(int index, int id, DateTime readAt, int flags, int kind, int group, int value, bool isFlagged)
	{
		Index = index;
		Id = id;
		ReadAt = readAt;
		Flags = flags;
		Kind = kind;
		Group = group;
		Value = value;
		IsFlagged = isFlagged;
	}

	public int Index { get; }

	public int Id { get; }

	public DateTime ReadAt { get; }

	public int Flags { get; }

	public int Kind { get; }

	public int Group { get; }

	public int Value { get; }

	public bool IsFlagged { get; }
}
