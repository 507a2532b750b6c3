/*
 * Runs the user roles wizard with a manage step followed by a summary step. It turns the manage
 * page's role entities into a parameter list. CacheData snapshots the initial entities, while
 * GetParameters reads the current, edited ones. It also sets the done page's user guide and
 * re-initializes the manage page whenever that page becomes current.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Common;
using JaldaTra.Presentation;
using System.Linq;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Shared.Roles;

namespace dalbeNia.wpf.IxneZo.UserRoles;

public class UserRolesRoute(
    IValueFactory routeWorkLocator,
    IViewModelLocator viewModelLocator,
    IMessenger messenger,
    ISnackbarMessageQueue snackbarMessageQueue,

    IDispatcherHelper dispatcherHelper,
    ILocalizationService localizationService) : IxneZoRouteViewModelBase<ScheduleMatcher<UserRoleParametersList>, UserRoleParametersList>(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
{
    private readonly IViewModelLocator _viewModelLocator = viewModelLocator;
    private UserRoleParametersList? _cachedParameters;

    private static UserRoleParametersList CreateParameters(List<RoleWithDetails> roles)
    {
        // Maps each role one to one. A null description becomes an empty string. For a Unique
        // access time type, the common access times are replaced by an empty list, so a Unique
        // role with two common times yields zero AccessTime entries.
        return new UserRoleParametersList(
            roles.Select(x => new UserRoleParameters(
                x.Id,
                x.Name,
                x.Description ?? string.Empty,
                x.Permissions,
                x.Locks,
                x.LockGroups,
                x.AccessTimeType,
                (x.AccessTimeType == AccessTimeType.Unique ? [] : x.CommonAccessTimes).Select(accessTime => new AccessTime(accessTime.StartTime, accessTime.EndTime, accessTime.Mon, accessTime.Tue, accessTime.Wed, accessTime.Thu, accessTime.Fri, accessTime.Sat, accessTime.Sun))))
            .ToList());
    }

    public override void CacheData()
    {
        var page = GetPage<ManageUserRolesPageViewModel>();

        // Uses InitialEntities rather than CurrentEntities, so the cached list keeps the roles as
        // loaded and is unaffected by later edits on the page.
        _cachedParameters = CreateParameters(page.InitialEntities);
    }

    protected override UserRoleParametersList? GetCachedParameters() => _cachedParameters;

    /// <summary>
    /// The list order sets the step order: the manage page comes before the summary page.
    /// </summary>
    protected override List<IxneZoWizardPageBase> GetWizardSteps() =>
    [
        _viewModelLocator.Resolve<ManageUserRolesPageViewModel>(),
        _viewModelLocator.Resolve<UserRolesSummaryPageViewModel>()
    ];

    protected override Task OnNavigatedToDonePage()
    {
        var summaryPage = GetPage<IxneZoDonePageViewModel>();
        summaryPage.UserGuide = UserInterfaceConstants.UserRolesWizardUserGuide;

        return base.OnNavigatedToDonePage();
    }

    protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
    {
        if (CurrentPage is ManageUserRolesPageViewModel page)
        {
            // The page is enabled before its initialization is awaited, so it is already usable
            // once loading finishes.
            page.IsEnabled = true;
            await InitializePage<ManageUserRolesPageViewModel>();
        }
    }

    protected override UserRoleParametersList? GetParameters()
    {
        var page = GetPage<ManageUserRolesPageViewModel>();

        // Built fresh on each call from the page's current entities, so it reflects any edits
        // made.
        return CreateParameters(page.CurrentEntities);
    }

}
