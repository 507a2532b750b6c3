/*
 * Shows one page of basic roles in a grid and keeps the paging buttons, the localized texts and
 * the overflow button bar in step with the role repository. Refresh, GoToNextPage and
 * GoToPreviousPage each clear the grid on the dispatcher, fetch a page into _roles, then hand it
 * to PopulateUserRoles. PopulateUserRoles fills the grid and updates the button states. _roles is
 * cached so UpdateLocalization can rebuild rows in the new language without another query. The
 * manage button opens a wizard dialog, and finishing that wizard triggers Refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Common.Tags;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.UserRoles;

public partial class UserRolesPageViewModel : ManagerViewPageViewModelBase
{
    private readonly IPremiseQueries _premiseQueries;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IWindowLocator _windowLocator;
    private readonly IRoleRepository _roleQueries;
    private readonly IDispatcherHelper _dispatcherHelper;

    [ObservableProperty]
    private bool _overflowButtonBarIsEnabled;

    [ObservableProperty]
    private string _userRolesHeader = SharedStrings.UserRoles;

    [ObservableProperty]
    private string _manageUserRolesButtonText = UserRoleStrings.ManageUserRoles;

    /// <summary>
    /// Rows bound to the grid; the constructor registers this collection with RefreshLock for
    /// cross-thread access.
    /// </summary>
    private readonly ObservableCollection<UserRolesGridItem> _userRoles = [];

    /// <summary>
    /// Last page loaded; it stays null until the first load, so UpdateLocalization skips rebuilding
    /// rows until then.
    /// </summary>
    private IEnumerable<RoleWithDetails>? _roles;

    private readonly ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems;

    public UserRolesPageViewModel(
        IRoleRepository roleQueries,
        IPremiseQueries premiseQueries,
        IMessenger messenger,
        IViewModelLocator viewModelLocator,
        IWindowLocator windowLocator,
        ILocalizationService localizationService,
        IDispatcherHelper dispatcherHelper) :
        base(messenger, localizationService, Constants.UserRolesTabId)
    {
        _roleQueries = roleQueries;
        _premiseQueries = premiseQueries;
        _viewModelLocator = viewModelLocator;
        _windowLocator = windowLocator;
        _dispatcherHelper = dispatcherHelper;
        // Lets WPF bindings use the collection across threads, locking on RefreshLock while they
        // do.
        BindingOperations.EnableCollectionSynchronization(UserRoles, RefreshLock);

        _overflowButtonBarItems =
        [
            new()
            {
                // UpdateLocalization finds this button by this exact name to replace its content,
                // so the two strings must match.
                Name = "ManageUserRoles",
                Content = ManageUserRolesButtonText,
                Command = ManageUserRolesCommand
            }
        ];

        NoGridDataAvailableText = SharedStrings.NoUserRolesGridDataText;
    }

    public ObservableCollection<UserRolesGridItem> UserRoles => _userRoles;
    
    public ObservableCollection<OverflowButtonBarItemViewModel> OverflowButtonBarItems => _overflowButtonBarItems;
    
    private static string ResolveTimeRestrictionsText(RoleWithDetails role)
    {
        // Any AccessTimeType other than None counts as restricted.
        return role.AccessTimeType != AccessTimeType.None 
            ? UserRoleStrings.UserRolesTimeRestrictionsYes
            : UserRoleStrings.NotRestricted;
    }

    private static List<Tag> ResolveTags(RoleWithDetails role)
    {
        var result = new List<Tag>();

        // The remote-open-only flag takes precedence and yields a Warning tag. For example, a
        // count of 1 picks the single-lock text, and a count of 3 fills the multi-lock format with
        // 3.
        if (role.HasRemoteOpenOnlyInRole)
        {
            var remoteLockWarningText = role.RemoteOpenableLockCount == 1
                ? UserRoleStrings.TheRoleAllowsUnlockingOneLockRemotelyWithWarning
                : string.Format(UserRoleStrings.TheRoleAllowsUnlockingMultipleLocksRemotelyWithWarning,
                    role.RemoteOpenableLockCount);

            result.Add(new Tag(UserRoleStrings.RemoteUnlock, remoteLockWarningText, TagType.Warning));
        }
        else if (role.RemoteOpenableLockCount > 0)
        {
            var remoteLockText = role.RemoteOpenableLockCount == 1
                ? UserRoleStrings.TheRoleAllowsUnlockingOneLockRemotely
                : string.Format(UserRoleStrings.TheRoleAllowsUnlockingMultipleLocksRemotely,
                    role.RemoteOpenableLockCount);

            result.Add(new Tag(UserRoleStrings.RemoteUnlock, remoteLockText, TagType.Light));
        }
        
        return result;
    }

    public override void UpdateLocalization()
    {
        UserRolesHeader = SharedStrings.UserRoles;
        ManageUserRolesButtonText = UserRoleStrings.ManageUserRoles;
        NoGridDataAvailableText = SharedStrings.NoUserRolesGridDataText;

        var userRolesButton =
            _overflowButtonBarItems.FirstOrDefault(x => x.Name == "ManageUserRoles");

        if (userRolesButton is not null)
        {
            userRolesButton.Content = ManageUserRolesButtonText;
        }

        if (_roles is not null)
        {
            // The rebuild is started without being awaited, so base.UpdateLocalization can run
            // before it finishes. Clearing and repopulating happen in one dispatcher callback, and
            // the rows are rebuilt from the cached roles so that the resolved texts and tags use
            // the new language.
            Task.Factory.StartNew(() =>
            {
                _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher,
                    () =>
                    {
                        _userRoles.Clear();
                        PopulateGrid(_roles!);
                    });
            });
        }
        
        base.UpdateLocalization();
    }
    
    public override async Task GoToNextPage()
    {
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher,
            () => _userRoles.Clear());

        // No page index is kept here; next and previous pages come from the repository's own
        // paging calls.
        _roles = await _roleQueries.LoadNextRoles();
        await PopulateUserRoles(_roles);
    }
    
    public override async Task GoToPreviousPage()
    {
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher,
            () =>_userRoles.Clear());

        _roles = await _roleQueries.LoadPreviousRoles();
        await PopulateUserRoles(_roles);
    }

    public override async Task Refresh()
    {
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher,
            () => _userRoles.Clear());

        // Refresh starts over with a new query for Basic roles, using GridPageSize as the page
        // size.
        _roles = await _roleQueries.GetRoles(new RoleQueryParameters
        {
            RoleType = RoleType.Basic,
            PageSize = GridPageSize
        });
        
        await PopulateUserRoles(_roles);
    }

    private void PopulateGrid(IEnumerable<RoleWithDetails> roles)
    {
        // The Select is deferred, so rows are actually built when the foreach below enumerates it
        // inside the dispatcher callback.
        var userRolesGridItems = roles.Select(role =>
            new UserRolesGridItem
            {
                Name = role.Name,
                Description = role.Description ?? string.Empty,
                Locks = role.AllLocks.Count,
                TimeRestrictions = ResolveTimeRestrictionsText(role),
                Tags = ResolveTags(role)
            });

        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher,
            () =>
            {
                foreach (var userRolesGridItem in userRolesGridItems)
                {
                    _userRoles.Add(userRolesGridItem);
                }
            });
    }

    private async Task PopulateUserRoles(IEnumerable<RoleWithDetails> roles)
    {
        PopulateGrid(roles);
        // Next is enabled from HasRoles and previous from HasAnyRole, both answered by the
        // repository after the load.
        IsNextButtonEnabled = _roleQueries.HasRoles();
        IsPreviousButtonEnabled = _roleQueries.HasAnyRole();
        // The overflow bar is enabled only when at least one premise exists, because a count of 0
        // disables it.
        await UpdateOverflowButtonBarIsEnabled();
    }

    [RelayCommand]
    private void ManageUserRoles()
    {
        var manageUserRolesWizard = _windowLocator.ResolveWindow<ManageUserRolesWizard>();
        var wizardBase = _viewModelLocator.Resolve<IxneZoWizardViewModelBase<UserRolesRoute>>();
        wizardBase.UserGuide = UserInterfaceConstants.UserRolesWizardUserGuide;
        // Removing the handler first keeps it attached once, even if the locator hands back the
        // same view model on repeated opens, so a finish triggers only one Refresh.
        wizardBase.WizardFinished -= ManageUserRolesWizardFinished;
        wizardBase.WizardFinished += ManageUserRolesWizardFinished;
        manageUserRolesWizard.DataContext = wizardBase;
        // ShowDialog blocks until the wizard window closes.
        manageUserRolesWizard.ShowDialog();
    }

    private async Task UpdateOverflowButtonBarIsEnabled()
    {
        var enabledButtons = await _premiseQueries.CountPremisesAsync();
        OverflowButtonBarIsEnabled = enabledButtons != 0;
    }

    private void ManageUserRolesWizardFinished(object? sender, EventArgs e)
    {
        // Refresh is started without being awaited, so the handler returns while the reload
        // continues.
        Refresh();
    }
}
