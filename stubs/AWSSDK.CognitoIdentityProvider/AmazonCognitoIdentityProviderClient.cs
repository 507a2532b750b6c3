// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package, written from its callers: a plain
// stand-in of the sign-in service, not a client of it. Every call is answered from a user pool of its
// own, kept as userpool.json in the folder that JALDATRA_SIGNIN_POOL_DIR names (by default the user's
// local application data). Codes that the service would mail or text are appended to codes.txt beside
// it. Tokens are HS256 JWTs signed with the pool's own key.
using System.Net;
using System.Text.Json.Nodes;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider;

public class AmazonCognitoIdentityProviderClient : IAmazonCognitoIdentityProvider
{
    const int TokenLifetimeSeconds = 3600;
    const string SmsMfaCodeKey = "SMS_MFA_CODE";
    const string SoftwareTokenMfaCodeKey = "SOFTWARE_TOKEN_MFA_CODE";

    readonly string poolPath;
    readonly string codesPath;

    public AmazonCognitoIdentityProviderClient(AWSCredentials credentials, RegionEndpoint region)
    {
        var folder = Environment.GetEnvironmentVariable("JALDATRA_SIGNIN_POOL_DIR");
        if (string.IsNullOrEmpty(folder))
        {
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldaTra", "SignInPool");
        }

        poolPath = Path.Combine(folder, "userpool.json");
        codesPath = Path.Combine(folder, "codes.txt");
    }

    public Task<SignUpResponse> SignUpAsync(SignUpRequest request) => Run(pool =>
    {
        Require(request.Username, "Username");
        Require(request.Password, "Password");
        if (pool.Users.ContainsKey(request.Username))
        {
            throw new UsernameExistsException("User already exists");
        }

        var user = new PoolUser { PasswordHash = UserPool.HashPassword(request.Password) };
        foreach (var attribute in request.UserAttributes ?? [])
        {
            user.Attributes[attribute.Name] = attribute.Value;
        }

        pool.Users[request.Username] = user;
        Deliver(request.Username, user, "signup", user.Attributes.ContainsKey("email") ? "email" : "phone_number");
        return new SignUpResponse();
    });

    public Task<ConfirmSignUpResponse> ConfirmSignUpAsync(ConfirmSignUpRequest request) => Run(pool =>
    {
        var user = FindUser(pool, request.Username);
        if (user.Confirmed)
        {
            throw new NotAuthorizedException("User cannot be confirmed. Current status is CONFIRMED");
        }

        UseCode(user, "signup", request.ConfirmationCode);
        user.Confirmed = true;
        return new ConfirmSignUpResponse();
    });

    public Task<ResendConfirmationCodeResponse> ResendConfirmationCodeAsync(ResendConfirmationCodeRequest request) => Run(pool =>
    {
        var user = FindUser(pool, request.Username);
        if (user.Confirmed)
        {
            throw new InvalidParameterException("User is already confirmed.");
        }

        Deliver(request.Username, user, "signup", user.Attributes.ContainsKey("email") ? "email" : "phone_number");
        return new ResendConfirmationCodeResponse();
    });

    public Task<ForgotPasswordResponse> ForgotPasswordAsync(ForgotPasswordRequest request) => Run(pool =>
    {
        var user = FindUser(pool, request.Username);
        var channel = user.Attributes.ContainsKey("email") ? "email" : user.Attributes.ContainsKey("phone_number") ? "phone_number" : null;
        if (channel is null)
        {
            throw new InvalidParameterException("Cannot reset password for the user as there is no registered email or phone_number");
        }

        return new ForgotPasswordResponse { CodeDeliveryDetails = Deliver(request.Username, user, "forgot_password", channel) };
    });

    public Task<InitiateAuthResponse> InitiateAuthAsync(InitiateAuthRequest request) => Run(pool =>
    {
        var parameters = request.AuthParameters ?? [];
        if (request.AuthFlow == AuthFlowType.REFRESH_TOKEN_AUTH)
        {
            var refreshToken = Parameter(parameters, "REFRESH_TOKEN");
            var (username, user) = pool.Users.FirstOrDefault(u => u.Value.RefreshTokens.Contains(refreshToken));
            if (user is null)
            {
                throw new NotAuthorizedException("Invalid Refresh Token");
            }

            return new InitiateAuthResponse { AuthenticationResult = Tokens(pool, username, user, request.ClientId, null) };
        }

        if (request.AuthFlow != AuthFlowType.USER_PASSWORD_AUTH)
        {
            throw new InvalidParameterException($"Unsupported auth flow {request.AuthFlow}");
        }

        var name = Parameter(parameters, "USERNAME");
        var password = Parameter(parameters, "PASSWORD");
        if (!pool.Users.TryGetValue(name, out var signingIn) || !UserPool.CheckPassword(password, signingIn.PasswordHash))
        {
            throw new NotAuthorizedException("Incorrect username or password.");
        }

        if (!signingIn.Confirmed)
        {
            throw new UserNotConfirmedException("User is not confirmed.");
        }

        var useSoftwareToken = signingIn.SoftwareTokenMfaEnabled && !(signingIn.SmsMfaEnabled && signingIn.SmsMfaPreferred);
        if (!useSoftwareToken && !signingIn.SmsMfaEnabled)
        {
            return new InitiateAuthResponse { AuthenticationResult = Tokens(pool, name, signingIn, request.ClientId, UserPool.NewToken()) };
        }

        var challenge = useSoftwareToken ? ChallengeNameType.SOFTWARE_TOKEN_MFA : ChallengeNameType.SMS_MFA;
        var session = UserPool.NewToken();
        pool.Challenges[session] = new PendingChallenge { Username = name, ChallengeName = challenge, ExpiresUtc = DateTime.UtcNow.AddMinutes(3) };
        var challengeParameters = new Dictionary<string, string> { ["USER_ID_FOR_SRP"] = name };
        if (!useSoftwareToken)
        {
            var delivery = Deliver(name, signingIn, "sms_mfa", "phone_number");
            challengeParameters["CODE_DELIVERY_DELIVERY_MEDIUM"] = delivery.DeliveryMedium;
            challengeParameters["CODE_DELIVERY_DESTINATION"] = delivery.Destination;
        }

        return new InitiateAuthResponse { ChallengeName = challenge, ChallengeParameters = challengeParameters, Session = session };
    });

    public Task<RespondToAuthChallengeResponse> RespondToAuthChallengeAsync(RespondToAuthChallengeRequest request) => Run(pool =>
    {
        if (request.Session is null || !pool.Challenges.Remove(request.Session, out var pending) || pending.ExpiresUtc < DateTime.UtcNow
            || !pool.Users.TryGetValue(pending.Username, out var user))
        {
            throw new NotAuthorizedException("Invalid session for the user, session is expired.");
        }

        if (request.ChallengeName != pending.ChallengeName)
        {
            throw new InvalidParameterException($"Challenge {request.ChallengeName} does not match the session's {pending.ChallengeName}");
        }

        var responses = request.ChallengeResponses ?? [];
        if (pending.ChallengeName == ChallengeNameType.SMS_MFA)
        {
            UseCode(user, "sms_mfa", Parameter(responses, SmsMfaCodeKey));
        }
        else if (!Totp.Check(user.SoftwareTokenSecret!, Parameter(responses, SoftwareTokenMfaCodeKey)))
        {
            throw new CodeMismatchException("Invalid code received for user");
        }

        return new RespondToAuthChallengeResponse { AuthenticationResult = Tokens(pool, pending.Username, user, request.ClientId, UserPool.NewToken()) };
    });

    public Task<RevokeTokenResponse> RevokeTokenAsync(RevokeTokenRequest request) => Run(pool =>
    {
        Require(request.Token, "Token");
        foreach (var user in pool.Users.Values)
        {
            user.RefreshTokens.Remove(request.Token);
        }

        return new RevokeTokenResponse();
    });

    public Task<UpdateUserAttributesResponse> UpdateUserAttributesAsync(UpdateUserAttributesRequest request) => Run(pool =>
    {
        var (username, user) = SignedInUser(pool, request.AccessToken);
        var response = new UpdateUserAttributesResponse();
        foreach (var attribute in request.UserAttributes ?? [])
        {
            if (user.Attributes.TryGetValue(attribute.Name, out var old) && old == attribute.Value)
            {
                continue;
            }

            user.Attributes[attribute.Name] = attribute.Value;
            // Only an address the service can send to is verified again.
            if (attribute.Name is "email" or "phone_number")
            {
                user.Attributes[attribute.Name + "_verified"] = "false";
                response.CodeDeliveryDetailsList.Add(Deliver(username, user, "verify_" + attribute.Name, attribute.Name));
            }
        }

        return response;
    });

    public Task<GetUserAttributeVerificationCodeResponse> GetUserAttributeVerificationCodeAsync(GetUserAttributeVerificationCodeRequest request) => Run(pool =>
    {
        var (username, user) = SignedInUser(pool, request.AccessToken);
        if (request.AttributeName is not ("email" or "phone_number") || !user.Attributes.ContainsKey(request.AttributeName))
        {
            throw new InvalidParameterException($"The user has no {request.AttributeName} to verify");
        }

        Deliver(username, user, "verify_" + request.AttributeName, request.AttributeName);
        return new GetUserAttributeVerificationCodeResponse();
    });

    public Task<VerifyUserAttributeResponse> VerifyUserAttributeAsync(VerifyUserAttributeRequest request) => Run(pool =>
    {
        var (_, user) = SignedInUser(pool, request.AccessToken);
        UseCode(user, "verify_" + request.AttributeName, request.Code);
        user.Attributes[request.AttributeName + "_verified"] = "true";
        return new VerifyUserAttributeResponse();
    });

    public Task<AssociateSoftwareTokenResponse> AssociateSoftwareTokenAsync(AssociateSoftwareTokenRequest request) => Run(pool =>
    {
        var (_, user) = SignedInUser(pool, request.AccessToken);
        user.PendingSoftwareTokenSecret = Totp.NewSecret();
        return new AssociateSoftwareTokenResponse { SecretCode = user.PendingSoftwareTokenSecret };
    });

    public Task<VerifySoftwareTokenResponse> VerifySoftwareTokenAsync(VerifySoftwareTokenRequest request) => Run(pool =>
    {
        var (_, user) = SignedInUser(pool, request.AccessToken);
        if (user.PendingSoftwareTokenSecret is null)
        {
            throw new InvalidParameterException("No software token has been associated with the user");
        }

        if (!Totp.Check(user.PendingSoftwareTokenSecret, request.UserCode))
        {
            throw new EnableSoftwareTokenMFAException("Code mismatch");
        }

        user.SoftwareTokenSecret = user.PendingSoftwareTokenSecret;
        user.PendingSoftwareTokenSecret = null;
        return new VerifySoftwareTokenResponse { Status = VerifySoftwareTokenResponseType.SUCCESS };
    });

    // Email MFA settings are accepted and not kept: the stand-in challenges by SMS and software token only.
    public Task<SetUserMFAPreferenceResponse> SetUserMFAPreferenceAsync(SetUserMFAPreferenceRequest request) => Run(pool =>
    {
        var (_, user) = SignedInUser(pool, request.AccessToken);
        if (request.SMSMfaSettings?.Enabled == true && !user.Attributes.ContainsKey("phone_number"))
        {
            throw new InvalidParameterException("User does not have a phone number");
        }

        if (request.SoftwareTokenMfaSettings?.Enabled == true && user.SoftwareTokenSecret is null)
        {
            throw new InvalidParameterException("User has not verified software token mfa");
        }

        if (request.SMSMfaSettings is { } sms)
        {
            user.SmsMfaEnabled = sms.Enabled ?? user.SmsMfaEnabled;
            user.SmsMfaPreferred = user.SmsMfaEnabled && (sms.PreferredMfa ?? user.SmsMfaPreferred);
        }

        if (request.SoftwareTokenMfaSettings is { } softwareToken)
        {
            user.SoftwareTokenMfaEnabled = softwareToken.Enabled ?? user.SoftwareTokenMfaEnabled;
            if (softwareToken.PreferredMfa == true)
            {
                user.SmsMfaPreferred = false;
            }
        }

        return new SetUserMFAPreferenceResponse();
    });

    public void Dispose()
    {
    }

    Task<T> Run<T>(Func<UserPool, T> call) where T : AmazonWebServiceResponse
    {
        try
        {
            var response = UserPool.Update(poolPath, call);
            response.HttpStatusCode = HttpStatusCode.OK;
            return Task.FromResult(response);
        }
        catch (Exception ex)
        {
            return Task.FromException<T>(ex);
        }
    }

    static void Require(string? value, string name)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new InvalidParameterException($"Missing required parameter {name}");
        }
    }

    static string Parameter(Dictionary<string, string> parameters, string name)
    {
        parameters.TryGetValue(name, out var value);
        Require(value, name);
        return value!;
    }

    static PoolUser FindUser(UserPool pool, string username) =>
        username is not null && pool.Users.TryGetValue(username, out var user) ? user : throw new UserNotFoundException("Username/client id combination not found.");

    (string Username, PoolUser User) SignedInUser(UserPool pool, string accessToken)
    {
        var claims = pool.ReadJwt(accessToken);
        var username = (string?)claims?["username"];
        if (claims is null || (string?)claims["token_use"] != "access" || username is null || !pool.Users.TryGetValue(username, out var user))
        {
            throw new NotAuthorizedException("Invalid Access Token");
        }

        if ((long)claims["exp"]! < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
        {
            throw new NotAuthorizedException("Access Token has expired");
        }

        return (username, user);
    }

    static AuthenticationResultType Tokens(UserPool pool, string username, PoolUser user, string clientId, string? refreshToken)
    {
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var claims = new JsonObject
        {
            ["sub"] = user.Sub,
            ["username"] = username,
            ["email"] = user.Attributes.GetValueOrDefault("email"),
            ["client_id"] = clientId,
            ["token_use"] = "access",
            ["client_authenticated"] = true,
            ["jti"] = Guid.NewGuid().ToString(),
            ["iat"] = now,
            ["exp"] = now + TokenLifetimeSeconds
        };
        if (refreshToken is not null)
        {
            user.RefreshTokens.Add(refreshToken);
        }

        return new AuthenticationResultType { AccessToken = pool.SignJwt(claims), RefreshToken = refreshToken, ExpiresIn = TokenLifetimeSeconds };
    }

    // Issues a code for the purpose and writes it, as the service would send it, to the codes file.
    CodeDeliveryDetailsType Deliver(string username, PoolUser user, string purpose, string attributeName)
    {
        var code = UserPool.NewCode();
        user.Codes[purpose] = code;
        var destination = user.Attributes.GetValueOrDefault(attributeName) ?? string.Empty;
        var medium = attributeName == "phone_number" ? DeliveryMediumType.SMS : DeliveryMediumType.EMAIL;
        Directory.CreateDirectory(Path.GetDirectoryName(codesPath)!);
        File.AppendAllText(codesPath, $"{DateTime.UtcNow:O}\t{medium}\t{destination}\t{username}\t{purpose}\t{code}{Environment.NewLine}");
        var at = destination.IndexOf('@');
        var masked = at > 0 ? destination[0] + "***" + destination[at..] : destination.Length > 4 ? "+*******" + destination[^4..] : "***";
        return new CodeDeliveryDetailsType { AttributeName = attributeName, DeliveryMedium = medium, Destination = masked };
    }

    static void UseCode(PoolUser user, string purpose, string code)
    {
        if (!user.Codes.TryGetValue(purpose, out var issued) || issued != code?.Trim())
        {
            throw new CodeMismatchException("Invalid verification code provided, please try again.");
        }

        user.Codes.Remove(purpose);
    }
}
