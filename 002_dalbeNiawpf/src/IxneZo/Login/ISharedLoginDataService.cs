/*
 * Shared login data: region, username and SecureString password properties, each paired with a
 * change event.
 */
using System.Security;

namespace dalbeNia.wpf.IxneZo.Login;

public interface ISharedLoginDataService
{
    event EventHandler<IRegionItemViewModel> CurrentRegionChanged;
    event EventHandler<string> UsernameChanged;
    event EventHandler<SecureString> PasswordChanged;
    IRegionItemViewModel CurrentRegion { get; set; }
    string Username { get; set; }
    SecureString Password { get; set; }
}
