using JaldaTra.Application.Premises;

public sealed class PremiseSnapshot : ICloneable, IEquatable<PremiseSnapshot>
{
    public Guid Id { get; set; }

    public bool IsActive { get; set; }

    public bool IsPrivate { get; set; }

    /// <summary>
    /// Whether the premise is still a draft in the premise structure editor; the editor clears it
    /// when it takes a new premise over from its nodes.
    /// </summary>
    public bool IsDraft { get; set; }

    public JaldaTra.Domain.Premises.Common.NodeLocation Location { get; set; }

    public string Name { get; set; } = null!;

    public PremiseType Type { get; set; } = null!;

    public string TimeZoneId { get; set; } = null!;

    public List<PremiseLink> Links { get; set; } = [];

    /// <summary>
    /// The copy gets its own Links list, so adding or removing links leaves the original intact.
    /// The link objects themselves stay shared.
    /// </summary>
    public object Clone()
    {
        var dt = new PremiseSnapshot();
        dt.Id = Id;
        dt.Location = Location;
        dt.Name = Name;
        dt.Links = Links.ToList();
        dt.Type = Type;
        dt.IsPrivate = IsPrivate;
        dt.IsActive = IsActive;
        dt.TimeZoneId = TimeZoneId;
        return dt;
    }

    /// <summary>
    /// Only Id, Location, Name and Type are compared, and a null other gives false.
    /// </summary>
    public bool Equals(PremiseSnapshot? other)
    {
        return Id == other?.Id
            && EqualityComparer<JaldaTra.Domain.Premises.Common.NodeLocation>.Default.Equals(Location, other.Location)
            && Name == other.Name
            && EqualityComparer<PremiseType>.Default.Equals(Type, other.Type);
    }
}
