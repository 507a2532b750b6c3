/*
 * Holds the source and target identifiers of a link to create.
 */
namespace JaldaTra.Domain.Premises.PremiseLinks.Create;

public class CreatePremiseLinkDto
{
    public Guid SourceId { get; set; }
    public Guid TargetId { get; set; }
}
