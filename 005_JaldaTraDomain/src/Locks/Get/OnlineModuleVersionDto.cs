using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;

/// <summary>
/// Represents a online module version, including it's main properties, as well as its relay controls.
/// </summary>
public class OnlineModuleVersionDto
{
	/// <summary>
	/// The created at time.
	/// </summary>
	public DateTime CreatedAt { get; set; }

	/// <summary>
	/// The unique user ID of the person who created it.
	/// </summary>
	public Guid CreatedBy { get; set; }

	/// <summary>
	/// The hardware version of the online module.
	/// </summary>
	public int HardVersion { get; set; }

	/// <summary>
	/// The unique ID.
	/// </summary>
	public Guid Id { get; set; }

	/// <summary>
	/// Indicates whether the audit trail has been collected.
	/// </summary>
	public bool IsAuditTrailCollected { get; set; }

	/// <summary>
	/// Indicates whether the module has been flip-flopped.
	/// </summary>
	public bool IsFlipFlopped { get; set; }

	/// <summary>
	/// Indicates whether the network module audit trail has been saved.
	/// </summary>
	public bool IsNetworkModuleAuditTrailSaved { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether this is the newest version of an update transaction.
	/// </summary>
	public bool IsNewest { get; set; }

	/// <summary>
	/// Indicates whether online opening is required.
	/// </summary>
	public bool IsOnlineOpeningRequired { get; set; }

	/// <summary>
	/// Indicates whether the module has been programmed.
	/// </summary>
	public bool IsProgrammed { get; set; }

	/// <summary>
	/// The modified at time.
	/// </summary>
	public DateTime ModifiedAt { get; set; }

	/// <summary>
	/// The unique user ID of the person who last modified it.
	/// </summary>
	public Guid ModifiedBy { get; set; }

	/// <summary>
	/// Get or sets the basic relay control details for the online module version.
	/// </summary>
	public OnlineModuleVersionBasicRelayControlDto RelayBasicControl { get; set; }

	/// <summary>
	/// The relay control outputs.
	/// </summary>
	public List<OnlineModuleVersionRelayControlDto> RelayControls { get; set; } = [];

	/// <summary>
	/// Indicates whether the module requires programming.
	/// </summary>
	public bool RequiresProgramming { get; set; }

	/// <summary>
	/// The software version of the online module.
	/// </summary>
	public int SoftVersion { get; set; }

	/// <summary>
	/// Gets or sets the state of the device in the system.
	/// </summary>
	public DeviceStatus State { get; set; }

	/// <summary>
	/// Gets or sets the type of work for differing what type of work the profile locking device has.
	/// </summary>
	public WorkType WorkType { get; set; }
}
