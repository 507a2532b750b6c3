/*
 * Reloads the users grid by building a query from the page's current paging, search text and
 * premises filter, always sorted by last name, and passing it to LoadPage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Domain.Premises.Get;
using JaldaTra.Domain.Users.Get;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class UsersPageViewModel : PremisesFilterPage
    {
        public override async Task Refresh()
        {
            var paginationParameters = new UserQueryParameters
            {
                Page = GridPage,
                PageSize = GridPageSize,
                Sort = "lastName",
                Search = GridSearchText,
                Premises = PremiseIdsFilter
            };

            // Awaited so the task returned by Refresh completes only after LoadPage's task does.
            await LoadPage(paginationParameters);
        }
    }
}
