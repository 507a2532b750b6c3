using JaldaTra.Application.Common;
using JaldaTra.Application.WizardRouteWorkers.BlocklistGroups;

namespace JaldaTra.Application.Blocklists;

public class BlocklistGroup(Guid Id, string Name) : IDataEntity {
    public BlocklistGroup(Guid Id, string Name, int CurrentVersion) : this(Id, Name) => this.CurrentVersion = CurrentVersion;
    /// <summary>
    /// Stays null from the two-argument constructor; only the three-argument one sets it.
    /// </summary>
    public int? CurrentVersion { get; set; }
    public Guid Id { get; set; } = Id;
    public string Name { get; set; } = Name;
    /// <summary>
    /// The group's devices as the key-blocking group wizard hands a page back; empty for a group
    /// read from the server.
    /// </summary>
    public BlocklistGroup(Guid Id, string Name, List<DeviceLock> Locks) : this(Id, Name) => this.Locks = Locks;
    public List<DeviceLock> Locks { get; set; } = [];
}
