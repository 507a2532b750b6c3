/*
 * Holds an access point's id and name along with its premise's id and name; both names may be null
 * and both ids default to Guid.Empty.
 */
namespace JaldaTra.Domain.Locks.Get;

public class LockAccessPointInfoDto {
    private Guid _id;
    private string? _name;
    private Guid _premiseId;
    private string? _premiseName;

    public Guid Id { get => _id; set => _id = value; }

    public string? Name { get => _name; set => _name = value; }

    public Guid PremiseId { get => _premiseId; set => _premiseId = value; }

    public string? PremiseName { get => _premiseName; set => _premiseName = value; }
}
