/*
 * Carries one string that only the constructor sets and only SecretCode reads, so it cannot change
 * afterwards.
 */
namespace JaldaTra.Domain.Identity;

public class InitiateSoftwareTokenAssociationResponse
{
    private readonly string _secretCode;

    public string SecretCode => _secretCode;

    public InitiateSoftwareTokenAssociationResponse(string secretCode)
    {
        _secretCode = secretCode;
    }
}
