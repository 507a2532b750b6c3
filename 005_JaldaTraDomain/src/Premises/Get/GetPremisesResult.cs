/*
 * Groups premises, premise types and premise links into one result.
 */
namespace JaldaTra.Domain.Premises.Get;

public class GetPremisesResult(
    List<PremiseLinkDto> premiseLinks,
    List<PremiseDto> premises,
    List<PremiseTypeDto> premiseTypes)
{
    /// <summary>
    /// Get-only, yet each list is the caller's own mutable instance.
    /// </summary>
    public List<PremiseLinkDto> PremiseLinks { get; } = premiseLinks;
    public List<PremiseDto> Premises { get; } = premises;
    public List<PremiseTypeDto> PremiseTypes { get; } = premiseTypes;
}
