/// <summary>
/// Builds the address at which the browser starts single sign-on; implemented by
/// Infrastructure's SsoAuthenticationService.
/// </summary>
public interface ISsoProvider
{
    string BuildAuthorizeUrl(string email);
}
