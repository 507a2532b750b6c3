/*
 * Pairs a premise type's id and name with its icon value.
 */
using JaldaTra.Shared.Premises;

namespace JaldaTra.Domain.Premises.Get;
public class PremiseTypeDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public PremiseIcon Icon { get; set; }
}
