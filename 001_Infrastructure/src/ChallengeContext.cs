using Amazon.CognitoIdentityProvider.Model;
using JaldaTra.Domain.Identity;

internal partial class CognitoAuthService
{
    /// <summary>
    /// A challenge answer being built: the request, and the service that sends it.
    /// </summary>
    sealed class ChallengeContext
    {
        public CognitoAuthService Owner;
        public RespondToAuthChallengeRequest Request;

        public Task<AuthenticationResponse> RespondToChallenge() => Owner.RespondToChallengeAsync(Request);
    }
}
