/*
 * Describes a link from a source id to a target id; its Tags start as an empty instance rather
 * than null.
 */
using JaldaTra.Domain.Premises.Common;

namespace JaldaTra.Domain.Premises.Get;

public class PremiseLinkDto
{
    public Guid Id { get; set; }
    public Guid SourceId { get; set; }
    public Tags Tags { get; set; } = new Tags();
    public Guid TargetId { get; set; }
}
