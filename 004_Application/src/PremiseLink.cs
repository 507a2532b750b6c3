/// <summary>
/// Pairs a node id with a parent id under a freshly generated identifier.
/// </summary>
public class PremiseLink
{
    public Guid Identifier { get; set; } = Guid.NewGuid();

    public Guid NodeId { get; set; }

    public Guid ParentId { get; set; }
}
