/// <summary>
/// Registration of the application's custom URI schemes with the system; implemented by UriSchemeRegistrar.
/// </summary>
public interface SchemeRegistrarBase
{
    bool EnsureRegistered(string applicationPath);
    bool IsSchemeRegistered(string executableName);
    bool RegisterScheme(string executablePath);
    bool UnregisterSchemes();
}
