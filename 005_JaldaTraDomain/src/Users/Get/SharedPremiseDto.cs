/*
 * Carries only a Guid id and a name.
 */
namespace JaldaTra.Domain.Users.Get;

public class SharedPremiseDto
{
    public Guid Id { get; set; }

    public string Name { get; set; } = null!;
}
