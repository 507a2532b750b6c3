using JaldaTra.Application.CustomerSystem;

/// <summary>
/// A Cognito environment the user can sign in to, with the name shown for it; listed by
/// Infrastructure's CognitoAuthService.
/// </summary>
public class EnvironmentOption(CognitoEnvironment environment, string displayName)
{
    public CognitoEnvironment CognitoEnvironment => environment;

    public string DisplayName => displayName;

    /// <summary>
    /// The environment's own name, by which a remembered region is found again.
    /// </summary>
    public string Name => environment.ToString();
}
