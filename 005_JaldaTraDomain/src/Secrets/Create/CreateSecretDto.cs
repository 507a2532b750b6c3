/*
 * Carries a new secret's type and value; null! leaves Value null until set.
 */
using JaldaTra.Shared.ProgrammingKeys;

namespace JaldaTra.Domain.Secrets.Create;

public class CreateSecretDto
{
    public SecretType Type { get; set; }

    public string Value { get; set; } = null!;
}
