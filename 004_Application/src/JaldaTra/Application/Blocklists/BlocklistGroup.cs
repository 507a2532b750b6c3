using JaldaTra.Application.Common;

namespace JaldaTra.Application.Blocklists;

public class BlocklistGroup(Guid Id, string Name) : IDataEntity {
    public BlocklistGroup(Guid Id, string Name, int CurrentVersion) : this(Id, Name) => this.CurrentVersion = CurrentVersion;
    /// <summary>
    /// Stays null from the two-argument constructor; only the three-argument one sets it.
    /// </summary>
    public int? CurrentVersion { get; set; }
    public Guid Id { get; set; } = Id;
    public string Name { get; set; } = Name;
}
