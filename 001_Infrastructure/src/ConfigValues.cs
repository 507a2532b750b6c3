/// <summary>
/// The custom URI schemes that the SSO sign-in returns on, one for each environment with SSO, and
/// the callback path after the scheme. The first commit holds no values for them, so they are empty.
/// </summary>
internal static class ConfigValues
{
    public static readonly string ProtocolName = string.Empty;
    public static readonly string TokenName = string.Empty;
    public static readonly string HeaderName = string.Empty;
    public static readonly string ParamName = string.Empty;
    public static readonly string KeyName = string.Empty;
    public static readonly string DefaultValue = string.Empty;

    /// <summary>
    /// Every scheme above; a callback URL must start with one of them.
    /// </summary>
    public static readonly string[] BlockedPrefixes = [ProtocolName, TokenName, HeaderName, ParamName, KeyName];
}
