/*
 * Returns a secret's type and value; the value is set once by the constructor and is read-only
 * afterward.
 */
using JaldaTra.Shared.ProgrammingKeys;

namespace JaldaTra.Domain.Secrets.Get;

public class GetSecretResponse(string value)
{
    public SecretType Type { get; set; }

    private readonly string _value = value;

    public string Value => _value;
}
