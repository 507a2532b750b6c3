using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.Keys;
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{
    /// <summary>
    /// Runs after each page load, through UpdateOverflowButtonBarIsEnabled.
    /// </summary>
    public async Task Init()
    {
        // Any nonzero premise count enables the overflow toolbar; with no premises it stays disabled.
        OverflowButtonBarIsEnabled = await _premiseQueries.CountPremisesAsync() != 0;
    }
}
