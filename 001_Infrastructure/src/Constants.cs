/// <summary>
/// Query keys of the SSO authorization callback (OAuth 2.0 authorization code flow).
/// </summary>
internal static class Constants
{
    public const string SSO_AUTHORIZATION_CODE_KEY = "code";
    public const string SSO_STATE_KEY = "state";
}
