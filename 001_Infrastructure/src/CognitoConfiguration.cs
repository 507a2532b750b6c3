/// <summary>
/// The user pool settings of one environment that a Cognito call needs; a client without a secret
/// has a null ClientSecret.
/// </summary>
internal record CognitoConfiguration(string UserPoolId, string ClientId, string? ClientSecret);
