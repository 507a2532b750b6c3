/*
 * Backs a wizard page that shows roles in three groups (administrator, user and shared) as
 * UserRoleControlViewModel items that AllRoles joins into one sequence. Initialize awaits
 * LoadUserRolesAsync with IsBusy raised, and the Create helpers turn loaded roles and shares into
 * controls that use the cached time zones. Messenger messages about private premises and validity
 * periods arrive while the page is alive. A validity-period broadcast is copied onto every
 * selected role and confirmed with a snackbar. Dispose must be called to remove the four
 * registrations and the linked-role handlers.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.UserRoles;
using JaldaTra.Application.Premises;
using JaldaTra.Application;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Shares;
using JaldaTra.Application.Users;
using JaldaTra.Shared.Roles;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Shared;
using JaldaTra.Presentation;
using Castle.Core.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Collections.Specialized;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserRolesViewModel : IxneZoWizardPageBase, IDisposable
{
    private readonly IRoleTagLoader _sharedRolesQueries;
    private readonly ITimeZoneHelper _timeZoneHelper;
    private readonly ITimeZoneProvider _timeZoneProvider;
    private readonly IPremiseQueries _premiseQueries;
    private readonly IRoleRepository _roleQueries;
    private readonly IValidityPeriodValidator _validityPeriodValidator;
    private readonly IMessenger _messenger;
    private readonly IUserRepository _userQueries;
    private readonly IValidityPeriodHelper _validityPeriodHelper;
    private readonly ILocalizationService _localizationService;

    [ObservableProperty]
    private string _showAdministratorRolesText = UsersStrings.ShowAdministratorRolesSelection;

    [ObservableProperty]
    private string _defaultTimeZone = string.Empty;

    [ObservableProperty]
    private string _email;

    /// <summary>
    /// Only assigning a new sequence raises a change for AllRoles; adding to or removing from the
    /// existing collection in place does not.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AllRoles))]
    private IEnumerable<UserRoleControlViewModel> _administratorRoles = [];

    [ObservableProperty]
    private ICollectionView _administratorRolesCollectionView;

    [ObservableProperty]
    private bool _isAdministratorRolesVisible;

    [ObservableProperty]
    private GridLength _lastRowHeight;

    /// <summary>
    /// Each new SearchText makes SearchCommand re-check whether it can run.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SearchCommand))]
    private string _searchText = string.Empty;

    [ObservableProperty]
    private string _description;

    [ObservableProperty]
    private Guid? _userId = null;

    /// <summary>
    /// Assigning a new list raises change notifications for both UserRoles and AllRoles.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AllRoles))]
    private List<UserRoleControlViewModel> _userRoles = [];

    [ObservableProperty]
    private ICollectionView _userRolesCollectionView;

    [ObservableProperty]
    private List<CombinedShare> _combinedShares = [];

    /// <summary>
    /// Shares are loaded into this group, and replacing the list also refreshes AllRoles bindings.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AllRoles))]
    private List<UserRoleControlViewModel> _sharedRoles = [];

    [ObservableProperty]
    private ICollectionView _combinedSharesCollectionView;

    [ObservableProperty]
    private string _searchHintText = CommonStrings.Search;

    /// <summary>
    /// Gets all roles by combining AdministratorRoles, UserRoles and SharedRoles.
    /// </summary>
    public IEnumerable<UserRoleControlViewModel> AllRoles => AdministratorRoles.Concat(UserRoles).Concat(SharedRoles);

    private readonly Dictionary<Guid, List<Guid>> _privatePremiseLinkedRoles = [];
    private readonly Dictionary<Guid, Guid> _linkedRoleFirstPremisesRole = [];
    private List<TimeZoneMapping> _timeZones = [];
    /// <summary>
    /// Holds role ids in a set, so adding the same id twice keeps a single entry.
    /// </summary>
    private readonly HashSet<Guid> _originallySelectedRoleIds = [];
    private readonly HashSet<Guid> _directlyModifiedLinkedRoleIds = [];
    /// <summary>
    /// Dispose clears these subscriptions through UnsubscribeAllLinkedRoleHandlers, so the handlers
    /// do not outlive the page.
    /// </summary>
    private readonly Dictionary<Guid, NotifyCollectionChangedEventHandler> _linkedRoleHandlers = new();
    private bool _isAutoApplying;

    public EditUserRolesViewModel(
        IPremiseQueries premiseQueries,
        IValidityPeriodValidator validityPeriodValidator,
        IRoleRepository roleQueries,
        ITimeZoneHelper timeZoneHelper,
        IMessenger messenger,
        IUserRepository userQueries,
        IRoleTagLoader sharedRolesQueries,
        IValidityPeriodHelper validityPeriodHelper,
        ILocalizationService localizationService,
        ITimeZoneProvider timeZoneProvider)
    {
        _premiseQueries = premiseQueries;
        _validityPeriodValidator = validityPeriodValidator;
        _roleQueries = roleQueries;
        _timeZoneHelper = timeZoneHelper;
        _userQueries = userQueries;
        _messenger = messenger;
        _sharedRolesQueries = sharedRolesQueries;
        _validityPeriodHelper = validityPeriodHelper;
        _localizationService = localizationService;
        _timeZoneProvider = timeZoneProvider;

        // Each of these four registrations has a matching Unregister in Dispose; a page that is
        // never disposed keeps receiving these messages.
        _messenger.Register<PrivatePremisesSelectedTimeZoneChangedMessage>(this, OnPrivatePremisesSelectedTimeZoneChanged);
        _messenger.Register<PrivatePremisesSelectionChangedMessage>(this, OnPrivatePremisesSelectionChanged);
        _messenger.Register<SetValidityPeriodsToRolesMessage>(this, OnSetValidityPeriodsToRoles);
        _messenger.Register<PrivatePremisesValidityChangedMessage>(this, OnPrivatePremisesValidityChanged);

        // Title and description are set once here and are not changed by loading.
        PageTitle = JaldaTra.Shared.SharedStrings.Roles;
        Description = UsersStrings.RolesDescription;
    }

    /// <summary>
    /// The page's load is LoadUserRolesAsync (EditUserRolesViewModel.Load), which also restores the
    /// user's assigned roles and shares in edit mode.
    /// </summary>
    public override async Task Initialize()
    {
        try
        {
            IsBusy = true;
            await LoadUserRolesAsync();
        }
        finally
        {
            // IsBusy is reset even if a query throws.
            IsBusy = false;
        }
    }

    /// <summary>
    /// SingleOrDefault throws if more than one user holds the role, and it yields an empty list
    /// when none does. The entry is the user's email address.
    /// </summary>
    private static List<string> GetNames(Guid roleId, IEnumerable<JaldaTra.Application.Users.User> users) =>
        users.SingleOrDefault(u => u.Roles.Any(r => r.RoleId == roleId)) is { } user
            ? [user.Email]
            : [];

    public override bool IsPageUpdated()
    {
        // The non-short-circuit | evaluates both checks. The result is true when any role, or any
        // validity period of any role, is Updated. For example, an unchanged role with one edited
        // period still counts. Otherwise the base class decides.
        if (AllRoles.Any(subPage => subPage.PageState == IxneZoControlPageState.Updated) |
            AllRoles.SelectMany(x => x.GetValidityPeriods()).Any(vp => vp.PageState == IxneZoControlPageState.Updated))
        {
            return true;
        }

        return base.IsPageUpdated();
    }

    public void Dispose()
    {
        _messenger.Unregister<PrivatePremisesSelectedTimeZoneChangedMessage>(this);
        _messenger.Unregister<PrivatePremisesSelectionChangedMessage>(this);
        _messenger.Unregister<SetValidityPeriodsToRolesMessage>(this);
        _messenger.Unregister<PrivatePremisesValidityChangedMessage>(this);
        // Removes the linked-role collection handlers after the messenger registrations.
        UnsubscribeAllLinkedRoleHandlers();
    }

    /// <summary>
    /// Each share becomes a control in Shared mode that starts selected, with an empty users
    /// string, no user list, both counts at 1, the share's locks and the sharing user.
    /// </summary>
    private List<UserRoleControlViewModel> CreateShareViewModels(List<CombinedShare> roles)
    {
        var result = new List<UserRoleControlViewModel>();
        foreach (var role in roles)
        {
            var roleId = role.Id;
            var roleName = role.Name;
            var users = "";
            // The period takes the share's id, order 0 and the share's time zone, and uses
            // already-converted from/to times with the false flag.
            var selectedValidityPeriod = new ValidityPeriodViewModel(role.ValidityPeriod.Id,
                0,
                _validityPeriodValidator,
                _timeZones,
                role.ValidityPeriod.TimeZone,
                UserInterfaceConstants.Use24HourClock,
                role.ValidityPeriod.ValidFromConvertedToTimeZone,
                role.ValidityPeriod.ValidToConvertedToTimeZone,
                false,
                _timeZoneHelper,
                _messenger,
                _localizationService);

            var shareViewModel = new UserRoleControlViewModel(roleId,
                roleName,
                users,
                _validityPeriodValidator,
                RoleViewMode.Shared,
                _timeZones,
                [],
                [
                    selectedValidityPeriod
                ],
                1,
                1,
                role.Locks,
                role.ValidityPeriod.TimeZone,
                _timeZoneHelper,
                _messenger,
                _validityPeriodHelper,
                _localizationService,
                sharedByUser: role.SharedBy)
            {
                IsSelected = true
            };

            // The period passed to the constructor is replaced by an equal one, so the control ends
            // up with one period.
            shareViewModel.ClearValidityPeriods();
            // The replacement is built from the same share fields as selectedValidityPeriod.
            shareViewModel.AddValidityPeriod(new ValidityPeriodViewModel(role.ValidityPeriod.Id, 
                0,
                _validityPeriodValidator, 
                _timeZones, 
                role.ValidityPeriod.TimeZone,
                UserInterfaceConstants.Use24HourClock, 
                role.ValidityPeriod.ValidFromConvertedToTimeZone, 
                role.ValidityPeriod.ValidToConvertedToTimeZone,
                false,
                _timeZoneHelper,
                _messenger,
                _localizationService));
            
            // Shares are added in input order, one control per share.
            result.Add(shareViewModel);
        }

        return result;
    }

    /// <summary>
    /// Roles come without validity periods; each control adds its own empty period.
    /// </summary>
    private List<UserRoleControlViewModel> CreateViewModels(List<RoleWithDetails> roles, List<User> users, RoleViewMode viewMode)
    {
        return roles.Select(role =>
        {
            // GetNames yields zero or one email, so both counts below are 0 or 1. For example, a
            // role held by one user gives ["email"] and counts 1 and 1.
            var userNames = GetNames(role.Id, users);

            var userRoleControlViewModel = new UserRoleControlViewModel(
                role.Id,
                role.Name,
                role.Description,
                _validityPeriodValidator,
                viewMode,
                _timeZones,
                userNames,
                [],
                userNames.Count,
                userNames.Count,
                role.AllLocks.Select(x => x.Name).ToList(),
                DefaultTimeZone,
                _timeZoneHelper,
                _messenger,
                _validityPeriodHelper,
                _localizationService);


            return userRoleControlViewModel;
        }).ToList();
    }

    [RelayCommand]
    private Task Search(string param)
    {
        // SearchText is set before the refresh, so re-filtering sees the new value.
        SearchText = param;

        // The null-conditional calls skip views that have not been created yet.
        UserRolesCollectionView?.Refresh();
        AdministratorRolesCollectionView?.Refresh();
        return Task.CompletedTask;
    }

    private void OnSetValidityPeriodsToRoles(object recipient, SetValidityPeriodsToRolesMessage message)
    {
        // The count is taken before applying. When no role is selected, no periods are copied and
        // no snackbar is shown.
        var selectedRolesCount = AllRoles.Count(r => r.IsSelected);
        if (selectedRolesCount == 0)
        {
            return;
        }

        // AllRoles covers all three groups, so selected shares receive the periods too, as well as
        // user and administrator roles.
        foreach (var role in AllRoles.Where(r => r.IsSelected))
        {
            ApplyValidityPeriodsToRole(role, message.ValidityPeriods);
        }

        // One role gets the singular text. Otherwise the count fills the format string; for
        // example, 3 selected roles inserts 3.
        var messageText = selectedRolesCount == 1
            ? UsersStrings.ValidityChangesAppliedToOneLinkedUserRole
            : string.Format(UsersStrings.ValidityChangesAppliedToMultipleLinkedUserRoles, selectedRolesCount);

        // The snackbar is shown through the messenger.
        _messenger.Send(new ShowWizardSnackbarMessage(messageText));
    }
}
