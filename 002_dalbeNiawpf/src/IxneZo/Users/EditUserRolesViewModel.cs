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
    private readonly EditUserRolesHelper _editUserRolesHelper;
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
    /// AllRoles raises a change only when one of the three lists is replaced, not when items are
    /// added to a list in place.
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

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SearchCommand))]
    private string _searchText = string.Empty;

    [ObservableProperty]
    private string _description;

    [ObservableProperty]
    private Guid? _userId = null;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AllRoles))]
    private List<UserRoleControlViewModel> _userRoles = [];

    [ObservableProperty]
    private ICollectionView _userRolesCollectionView;

    [ObservableProperty]
    private List<CombinedShare> _combinedShares = [];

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
    private readonly HashSet<Guid> _originallySelectedRoleIds = [];
    private readonly HashSet<Guid> _directlyModifiedLinkedRoleIds = [];
    private readonly Dictionary<Guid, NotifyCollectionChangedEventHandler> _linkedRoleHandlers = new();
    private bool _isAutoApplying;

    public EditUserRolesViewModel(
        EditUserRolesHelper editUserRolesHelper,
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
        _editUserRolesHelper = editUserRolesHelper;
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

        // Every registration made here must be matched in Dispose.
        _messenger.Register<PrivatePremisesSelectedTimeZoneChangedMessage>(this, OnPrivatePremisesSelectedTimeZoneChanged);
        _messenger.Register<PrivatePremisesSelectionChangedMessage>(this, OnPrivatePremisesSelectionChanged);
        _messenger.Register<SetValidityPeriodsToRolesMessage>(this, OnSetValidityPeriodsToRoles);
        _messenger.Register<PrivatePremisesValidityChangedMessage>(this, OnPrivatePremisesValidityChanged);

        PageTitle = JaldaTra.Shared.SharedStrings.Roles;
        Description = UsersStrings.RolesDescription;
    }

    public override async Task Initialize()
    {
        try
        {
            IsBusy = true;

            _timeZones = await _premiseQueries.GetPremiseTimeZonesAsync();

            var roles = (await _roleQueries.GetRolesList()).ToList();
            var users = await _userQueries.GetAllUsers();
            DefaultTimeZone = await _timeZoneProvider.GetDefaultTimeZoneName();

            // Both maps are cleared so that a repeated Initialize rebuilds them instead of adding
            // duplicate entries.
            _privatePremiseLinkedRoles.Clear();
            _linkedRoleFirstPremisesRole.Clear();

            var userRoleViewModels =
                CreateViewModels(roles.Where(x => x.Type is RoleType.Basic).ToList(), users, RoleViewMode.UserRole);
            var administratorRoleViewModels = CreateViewModels(roles.Where(x => x.Type is RoleType.Admin).ToList(), users, RoleViewMode.AdministratorRole);

            foreach (var viewModel in userRoleViewModels)
            {
                // If a role is Single premise, we do not care if it is linked to a role. It is NOT a linked role
                if (viewModel.RoleViewMode is RoleViewMode.User && viewModel.Premises.Count(x => x.IsSelected) == 1)
                {
                    continue;
                }

                // Groups roles that share any premise by serial number, whether or not that
                // premise is selected. The first role in the unsorted list with an overlap becomes
                // the key, and that can be the role itself. Example: A has premises 1 and 2 and B
                // has 2 and 3, both multi-premise; then A maps to [A, B].
                var linkedRole = userRoleViewModels.FirstOrDefault(x => x.Premises.Any(p => viewModel.Premises.Any(vp => vp.SerialNumber == p.SerialNumber)));
                if (linkedRole != null)
                {
                    // The first-premises role is recorded only when a key's list is created, so it
                    // stays the first role added under that key.
                    if (!_privatePremiseLinkedRoles.TryGetValue(linkedRole.Id, out List<Guid> value))
                    {
                        value = [];
                        if (!_linkedRoleFirstPremisesRole.ContainsKey(linkedRole.Id))
                        {
                            _linkedRoleFirstPremisesRole.Add(linkedRole.Id, viewModel.Id);
                        }
                    }

                    value.Add(viewModel.Id);
                    // Writing the list back is what stores a newly created list. For an existing
                    // key it is the same instance.
                    _privatePremiseLinkedRoles[linkedRole.Id] = value;
                }
            }

            // Sorting happens after linking, so which role becomes the link key depends on query
            // order, not on title order.
            AdministratorRoles = administratorRoleViewModels.OrderBy(x => x.Name).ToList();
            UserRoles = userRoleViewModels.OrderBy(x => x.Name).ToList();
            SharedRoles = [];

            foreach (var role in AllRoles)
            {
                // Removing the handler before adding it keeps exactly one subscription per role
                // when Initialize runs again on the same instances.
                role.PropertyChanged -= OnRolePropertyChanged;
                role.PropertyChanged += OnRolePropertyChanged;

                role.Premises.CollectionChanged -= OnRolePremisesCollectionChanged;
                role.Premises.CollectionChanged += OnRolePremisesCollectionChanged;

                foreach (var p in role.Premises)
                {
                    p.PropertyChanged -= OnPremisePropertyChanged;
                    p.PropertyChanged += OnPremisePropertyChanged;
                }
            }
        }
        finally
        {
            // IsLoading is reset even if a query throws.
            IsBusy = false;
        }
    }

    /// <summary>
    /// SingleOrDefault throws if more than one user holds the role, and it yields an empty list
    /// when none does. Each entry is the email address and its description joined by a space.
    /// </summary>
    private static List<string> GetNames(Guid roleId, IEnumerable<JaldaTra.Application.Users.User> users) =>
        users.SingleOrDefault(u => u.Roles.Any(r => r.RoleId == roleId)) is { } user
            ? user.Emails.Select(x => x.EmailAddress + " " + x.Description).ToList()
            : [];

    public override bool IsPageUpdated()
    {
        // The non-short-circuit | means the validity periods are always scanned. The result is the
        // same as with ||.
        if (AllRoles.Any(subPage => subPage.PageState == IxneZoControlPageState.Updated) |
            AllRoles.SelectMany(x => x.GetValidityPeriods()).Any(vp => vp.PageState == IxneZoControlPageState.Updated))
        {
            return true;
        }

        return base.IsPageUpdated();
    }

    /// <summary>
    /// Each message type registered in the constructor is unregistered here, so the messenger stops
    /// delivering to a disposed page.
    /// </summary>
    public void Dispose()
    {
        _messenger.Unregister<PrivatePremisesSelectedTimeZoneChangedMessage>(this);
        _messenger.Unregister<PrivatePremisesSelectionChangedMessage>(this);
        _messenger.Unregister<SetValidityPeriodsToRolesMessage>(this);
        _messenger.Unregister<PrivatePremisesValidityChangedMessage>(this);
        UnsubscribeAllLinkedRoleHandlers();
    }

    /// <summary>
    /// Each share becomes a pre-selected Share-mode control with exactly one validity period.
    /// </summary>
    private List<UserRoleControlViewModel> CreateShareViewModels(List<CombinedShare> roles)
    {
        var result = new List<UserRoleControlViewModel>();
        foreach (var role in roles)
        {
            var roleId = role.RoleId;
            var roleName = role.RoleName;
            var users = "";
            var selectedValidityPeriod = new ValidityPeriodViewModel(role.ValidityPeriod.Id,
                0,
                _validityPeriodValidator,
                _timeZones,
                role.ValidityPeriod.TimeZone,
                UserInterfaceConstants.Use24HourClock,
                role.ValidityPeriod.ValidFromConvertedToTimeZone,
                role.ValidityPeriod.ValidToConvertedToTimeZone,
                share:false,
                _timeZoneHelper,
                _messenger,
                _localizationService);

            var shareViewModel = new UserRoleControlViewModel(roleId,
                roleName,
                users,
                _validityPeriodValidator,
                RoleViewMode.Share,
                _timeZones,
                [],
                [
                    selectedValidityPeriod
                ],
                1,
                1,
                role.PremiseGroups.ToList(),
                role.ValidityPeriod.TimeZone,
                _timeZoneHelper,
                _messenger,
                _validityPeriodHelper,
                _localizationService,
                canExpand:role.CreatedByMe)
            {
                IsSelected = true
            };

            // The period passed to the constructor is replaced by an equal one that shows the
            // expand button, so the control ends up with one period.
            shareViewModel.ClearValidityPeriods();
            shareViewModel.AddValidityPeriod(new ValidityPeriodViewModel(role.ValidityPeriod.Id, 
                0,
                _validityPeriodValidator, 
                _timeZones, 
                role.ValidityPeriod.TimeZone,
                UserInterfaceConstants.Use24HourClock, 
                role.ValidityPeriod.ValidFromConvertedToTimeZone, 
                role.ValidityPeriod.ValidToConvertedToTimeZone,
                share: false, 
                _timeZoneHelper,
                _messenger,
                _localizationService,
                showExpandButton: true));
            
            result.Add(shareViewModel);
        }

        return result;
    }

    private List<UserRoleControlViewModel> CreateViewModels(List<Role> roles, List<User> users, RoleViewMode viewMode)
    {
        return roles.Select(role =>
        {
            // The null-conditional tolerates a null user list here. SingleOrDefault still throws
            // when two users hold the role.
            var user = users?.SingleOrDefault(u => u.Roles.Any(r => r.RoleId == role.Id));

            var showName = viewMode == RoleViewMode.User || viewMode == RoleViewMode.Administrator;

            // Default roles not of type Others get their periods from the helper. Otherwise there
            // is one view model per stored period, and only the first (index 0) shows the expand
            // button.
            var validityPeriodViewModels = role.IsDefault && role.AssetSystemType != (int)AssetSystemType.Others
                ? _validityPeriodHelper.CreateDirectoryAdminRoleValidityViewModel(role, viewMode, _validityPeriodValidator, _timeZones)
                : role.ValidityPeriods
                    .Select((v, index) => new ValidityPeriodViewModel(v.Id, v.ConnectionId, _validityPeriodValidator, _timeZones, v.TimeZone, v.Use24HourClock, v.ValidFromConvertedToTimeZone, v.ValidToConvertedToTimeZone, false, _timeZoneHelper, messenger: _messenger, _localizationService, showExpandButton: index == 0))
                    .ToList();

            var userRoleControlViewModel = new UserRoleControlViewModel(
                role.Id,
                role.Name,
                GetNames(role.Id, users),
                _validityPeriodValidator,
                viewMode,
                _timeZones,
                role.Premises.Select(x => x.SerialNumber).ToList(),
                validityPeriodViewModels,
                role.MaxShareDayDuration,
                role.MaxShareCapAmount,
                role.Sharing,
                role.TimeZone,
                _timeZoneHelper,
                _messenger,
                _validityPeriodHelper,
                _localizationService,
                showName: showName,
                canExpand: (viewMode != RoleViewMode.Administrator || role.AssetSystemType == (int)AssetSystemType.Others) && role.Name != UsersStrings.MasterAdministrator);


            return userRoleControlViewModel;
        }).ToList();
    }

    [RelayCommand]
    private Task Search(string param)
    {
        // Refreshing makes the collection views re-run their filters against the new SearchText.
        // The null checks cover views not yet assigned.
        SearchText = param;

        UserRolesCollectionView?.Refresh();
        AdministratorRolesCollectionView?.Refresh();
        return Task.CompletedTask;
    }

    /// <summary>
    /// The count is taken before applying, so the snackbar reports how many roles were selected,
    /// shared roles included. With none selected, nothing is applied and no snackbar appears.
    /// </summary>
    private void OnSetValidityPeriodsToRoles(object recipient, SetValidityPeriodsToRolesMessage message)
    {
        var selectedRolesCount = AllRoles.Count(r => r.IsSelected);
        if (selectedRolesCount == 0)
        {
            return;
        }

        foreach (var role in AllRoles.Where(r => r.IsSelected))
        {
            ApplyValidityPeriodsToRole(role, message.ValidityPeriods);
        }

        // Example: 3 selected roles gives the multiple-roles text formatted with 3.
        var messageText = selectedRolesCount == 1
            ? UsersStrings.ValidityChangesAppliedToOneLinkedUserRole
            : string.Format(UsersStrings.ValidityChangesAppliedToMultipleLinkedUserRoles, selectedRolesCount);

        _messenger.Send(new ShowWizardSnackbarMessage(messageText));
    }
}
