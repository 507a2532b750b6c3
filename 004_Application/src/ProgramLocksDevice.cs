/*
 * Describes one lock device as an immutable snapshot. The constructor assigns all eighteen
 * arguments to get-only properties, and ToString passes the placement code and name to
 * LockNameMapper to build its text.
 */
using JaldaTra.Shared.Locks;

public class ProgramLocksDevice
{
	/// <summary>
	/// Name precedes code here, the reverse of PacketData; both are strings, so swapped
	/// arguments compile silently.
	/// </summary>
	public ProgramLocksDevice(
		Guid id,
		string placementName,
		string placementCode,
		string address,
		bool isActive,
		string serialNumber,
		DeviceStatus status,
		DeviceType deviceType,
		string model,
		string version,
		Guid parentId,
		Guid? expiresOn,
		string label,
		string description,
		string[] tags,
		bool isLocked,
		bool isEnabled,
		WorkType workType)
	{
		Id = id;
		PlacementName = placementName;
		PlacementCode = placementCode;
		Address = address;
		IsActive = isActive;
		SerialNumber = serialNumber;
		Status = status;
		DeviceType = deviceType;
		Model = model;
		Version = version;
		ParentId = parentId;
		ExpiresOn = expiresOn;
		Label = label;
		Description = description;
		// The array reference is stored as passed. The property itself is get-only, but its
		// elements can still be changed through any other reference to the same array.
		Tags = tags;
		IsLocked = isLocked;
		IsEnabled = isEnabled;
		WorkType = workType;
	}

	public Guid Id { get; }
	public string PlacementName { get; }
	public string PlacementCode { get; }
	public string Address { get; }
	public bool IsActive { get; }
	public string SerialNumber { get; }
	public DeviceStatus Status { get; }
	public DeviceType DeviceType { get; }
	public string Model { get; }
	public string Version { get; }
	public Guid ParentId { get; }
	/// <summary>
	/// ExpiresOn is a nullable Guid, not a date, and null is stored unchanged.
	/// </summary>
	public Guid? ExpiresOn { get; }
	public string Label { get; }
	public string Description { get; }
	public string[] Tags { get; }
	public bool IsLocked { get; }
	public bool IsEnabled { get; }
	public WorkType WorkType { get; }

	/// <summary>
	/// The mapper gets code first and name second, matching its method name rather than this
	/// constructor's name-then-code order.
	/// </summary>
	public override string ToString() =>
		LockNameMapper.MapPlacementCodeAndNameToString(PlacementCode, PlacementName);
}
