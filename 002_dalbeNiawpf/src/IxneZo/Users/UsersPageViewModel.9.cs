using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.Keys;
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{
    /// <summary>
    /// Runs when the page opens, before the toolbar state is known.
    /// </summary>
    public override async Task Init()
    {
        // Any nonzero user count enables the overflow toolbar; zero users leaves it disabled.
        OverflowButtonBarIsEnabled = await _premiseQueries.GetUsersCountAsync() != 0;
    }
}
