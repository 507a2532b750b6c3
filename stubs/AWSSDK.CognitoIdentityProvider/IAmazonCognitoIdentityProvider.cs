// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package, written from its callers in
// 001_Infrastructure: the calls of the sign-in service that the code makes, one request each.
using Amazon.CognitoIdentityProvider.Model;

namespace Amazon.CognitoIdentityProvider;

public interface IAmazonCognitoIdentityProvider : IDisposable
{
    Task<SignUpResponse> SignUpAsync(SignUpRequest request);
    Task<ConfirmSignUpResponse> ConfirmSignUpAsync(ConfirmSignUpRequest request);
    Task<ResendConfirmationCodeResponse> ResendConfirmationCodeAsync(ResendConfirmationCodeRequest request);
    Task<ForgotPasswordResponse> ForgotPasswordAsync(ForgotPasswordRequest request);
    Task<InitiateAuthResponse> InitiateAuthAsync(InitiateAuthRequest request);
    Task<RespondToAuthChallengeResponse> RespondToAuthChallengeAsync(RespondToAuthChallengeRequest request);
    Task<RevokeTokenResponse> RevokeTokenAsync(RevokeTokenRequest request);
    Task<UpdateUserAttributesResponse> UpdateUserAttributesAsync(UpdateUserAttributesRequest request);
    Task<GetUserAttributeVerificationCodeResponse> GetUserAttributeVerificationCodeAsync(GetUserAttributeVerificationCodeRequest request);
    Task<VerifyUserAttributeResponse> VerifyUserAttributeAsync(VerifyUserAttributeRequest request);
    Task<AssociateSoftwareTokenResponse> AssociateSoftwareTokenAsync(AssociateSoftwareTokenRequest request);
    Task<VerifySoftwareTokenResponse> VerifySoftwareTokenAsync(VerifySoftwareTokenRequest request);
    Task<SetUserMFAPreferenceResponse> SetUserMFAPreferenceAsync(SetUserMFAPreferenceRequest request);
}
