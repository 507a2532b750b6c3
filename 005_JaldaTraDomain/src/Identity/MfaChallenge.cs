/*
 * Bundles a ChallengeName, a ChallengeParameters object and a session string into one object. The
 * constructor sets all three once, and only get-only properties expose them.
 */
namespace JaldaTra.Domain.Identity;

public class MfaChallenge
{
    private readonly ChallengeName _challengeName;

    private readonly ChallengeParameters _parameters;

    private readonly string _sessionId;

    public ChallengeName ChallengeName => _challengeName;

    public ChallengeParameters Parameters => _parameters;

    public string SessionId => _sessionId;

    public MfaChallenge(ChallengeName challengeName, ChallengeParameters parameters, string sessionId)
    {
        _challengeName = challengeName;
        _parameters = parameters;
        _sessionId = sessionId;
    }
}
