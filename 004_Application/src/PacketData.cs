/*
 * Holds one immutable record of placement, scheduling and counting values. The constructor copies
 * each argument straight into a get-only property, so nothing changes after construction.
 */
using JaldaTra.Shared.Locks;

public class PacketData
{
	/// <summary>
	/// Code precedes name here, unlike ProgramLocksDevice; both are strings, so swapped arguments still
	/// compile.
	/// </summary>
	public PacketData(
		string placementCode,
		string placementName,
		int slot,
		bool isEnabled,
		WorkType workType,
		int priority,
		string label,
		string tag,
		string note,
		string zone,
		string owner,
		short level,
		string reference,
		string details,
		int count,
		int? limit)
	{
		PlacementCode = placementCode;
		PlacementName = placementName;
		Slot = slot;
		IsEnabled = isEnabled;
		WorkType = workType;
		// Zone comes between Note and Owner in the parameter list, but the properties declare it
		// right after WorkType. Positional callers must follow the parameter order, not the
		// property order.
		Zone = zone;
		Priority = priority;
		Label = label;
		Tag = tag;
		Note = note;
		Owner = owner;
		Level = level;
		Reference = reference;
		Details = details;
		Count = count;
		Limit = limit;
	}

	public string PlacementCode { get; }
	public string PlacementName { get; }
	public int Slot { get; }
	public bool IsEnabled { get; }
	public WorkType WorkType { get; }
	public string Zone { get; }
	public int Priority { get; }
	public string Label { get; }
	public string Tag { get; }
	public string Note { get; }
	public string Owner { get; }
	public short Level { get; }
	public string Reference { get; }
	public string Details { get; }
	public int Count { get; }
	/// <summary>
	/// Limit is the only nullable value here. A null argument is stored as is, while Count is
	/// always a plain int.
	/// </summary>
	public int? Limit { get; }
}
