/*
 * Pairs a Guid id and a name with key-sharing details.
 */
namespace JaldaTra.Domain.Users.Get;

public class PrivatePremiseDto
{
    public Guid Id { get; set; }

    public string Name { get; set; } = null!;

    public KeySharingDto KeySharing { get; set; }
}
