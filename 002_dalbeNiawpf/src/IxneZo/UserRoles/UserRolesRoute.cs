using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Common;
using JaldaTra.Presentation;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.UserRoles;

public class UserRolesRoute(
    RouteWorkLocatorFactory routeWorkLocator,
    IViewModelLocator viewModelLocator,
    IMessenger messenger,
    ISnackbarMessageQueue snackbarMessageQueue,

    IDispatcherHelper dispatcherHelper,
    ILocalizationService localizationService) : IxneZoRouteViewModelBase<UserRolesRouteResult, UserRolesParameters>(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
{
    private readonly IViewModelLocator _viewModelLocator = viewModelLocator;
    private UserRolesParameters? _cachedParameters;

    /// <summary>
    /// A null description becomes an empty string; access times are rebuilt as AccessTime values
    /// with their weekday flags.
    /// </summary>
    private static UserRolesParameters CreateParameters(List<RoleWithDetails> roles)
    {
        return new UserRolesParameters(
            roles.Select(x => new RoleParameters(
                x.Id,
                x.Name,
                x.Description ?? string.Empty,
                x.CardReaders,
                x.Locks,
                x.Keys,
                x.MaxConcurrentAccessTimes,
                x.AccessTimes.Select(accessTime => new AccessTime(accessTime.StartTime, accessTime.EndTime, accessTime.Mon, accessTime.Tue, accessTime.Wed, accessTime.Thu, accessTime.Fri, accessTime.Sat, accessTime.Sun))))
            .ToList());
    }

    /// <summary>
    /// Snapshot of the starting roles, taken from InitialEntities, so cached parameters describe
    /// the state before edits.
    /// </summary>
    public override void CacheData()
    {
        var page = GetPage<ManageUserRolesPageViewModel>();

        _cachedParameters = CreateParameters(page.InitialEntities);
    }

    /// <summary>
    /// Null until CacheData has run.
    /// </summary>
    protected override UserRolesParameters? GetCachedParameters() => _cachedParameters;

    protected override List<IxneZoWizardPageBase> GetWizardSteps() =>
    [
        _viewModelLocator.Resolve<ManageUserRolesPageViewModel>(),
        _viewModelLocator.Resolve<UserRolesSummaryPageViewModel>()
    ];

    protected override Task OnNavigatedToDonePage()
    {
        var summaryPage = GetPage<IxneZoDonePageViewModel>();
        // Set before the base call, so the guide is in place before the base done-page handling
        // runs.
        summaryPage.UserGuide = UserInterfaceConstants.UserRolesWizardUserGuide;

        return base.OnNavigatedToDonePage();
    }

    protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
    {
        // Only the edit step is enabled and initialized here; other steps are left as they are.
        if (CurrentPage is ManageUserRolesPageViewModel page)
        {
            page.IsEnabled = true;
            await InitializePage<ManageUserRolesPageViewModel>();
        }
    }

    protected override UserRolesParameters? GetParameters()
    {
        var page = GetPage<ManageUserRolesPageViewModel>();

        // Unlike CacheData, this reads CurrentEntities, the edited state.
        return CreateParameters(page.CurrentEntities);
    }

}
