/*
 * Stores the username, password and selected region shared between login views, and each setter
 * raises a matching event carrying the new value.
 */
using System;
using System.Security;

namespace dalbeNia.wpf.IxneZo.Login;

public class SharedLoginDataService : ISharedLoginDataService
{
    private IRegionItemViewModel _currentRegion;
    private string _username;
    private SecureString _password;

    public event EventHandler<SecureString> PasswordChanged;

    public event EventHandler<string> UsernameChanged;

    public event EventHandler<IRegionItemViewModel> CurrentRegionChanged;

    public SecureString Password
    {
        get { return _password; }
        set
        {
            // The field is assigned before the event fires, so handlers that read Password see the
            // new value; the event fires on every set, even for null or an unchanged value.
            _password = value;
            PasswordChanged?.Invoke(this, value);
        }
    }

    public string Username
    {
        get { return _username; }
        set
        {
            _username = value;
            UsernameChanged?.Invoke(this, value);
        }
    }

    public IRegionItemViewModel CurrentRegion
    {
        get { return _currentRegion; }
        set
        {
            _currentRegion = value;
            CurrentRegionChanged?.Invoke(this, value);
        }
    }
}
