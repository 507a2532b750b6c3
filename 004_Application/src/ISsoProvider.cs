/// <summary>
/// Builds the address at which the browser starts single sign-on, hands a callback link to the
/// running copy (IsCallbackUrl) and takes one in (ProcessCallback); implemented by
/// Infrastructure's SsoAuthenticationService.
/// </summary>
public interface ISsoProvider
{
    string BuildAuthorizeUrl(string email);

    bool IsCallbackUrl(string url);

    void ProcessCallback(string callbackUrl);
}
