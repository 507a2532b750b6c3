/*
 * Shows a paged grid of administrator roles and opens a wizard to manage them. Refresh,
 * GoToNextPage and GoToPreviousPage each ask the role repository for a page of results, and
 * PopulateAdminRoles rebuilds the bound collection from that page. The repository's HasRoles and
 * HasAnyRole results then set whether the next and previous buttons are enabled. After every load
 * the overflow bar is enabled only when the premise count is non-zero. Closing the manage wizard
 * triggers a Refresh, so the grid shows any changes made there.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using JaldaTra.Application.Premises;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using WizardConstants = dalbeNia.wpf.IxneZo.Common.Constants;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles;

public partial class AdministratorRolesPageViewModel : ManagerViewPageViewModelBase
{
    readonly IRoleRepository _roleQueries;
    readonly IPremiseQueries _premiseQueries;
    readonly PremisesHelper _premisesHelper;
    readonly IViewModelLocator _viewModelLocator;
    readonly IWindowLocator _windowLocator;
    readonly IDispatcherHelper _dispatcherHelper;
    [ObservableProperty] bool _overflowButtonBarIsEnabled;
    /// <summary>
    /// Bound to the grid and rebuilt on each load; it is only changed through the dispatcher
    /// helper.
    /// </summary>
    readonly ObservableCollection<AdministratorRoleInformation> _administratorRoles = [];
    readonly ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems;

    [ObservableProperty]
    GenericDataGridPageSettings _pageSettings = new(firstItemToDisplay: 1, lastItemToDisplay: 50, totalItemsCount: 0, pageSize: 50);

    [ObservableProperty] string _administratorRolesHeader = SharedStrings.AdministratorRoles;
    [ObservableProperty] string _manageAdministratorRolesButtonText = AdministratorRolesStrings.ManageAdministratorRoles;
    [ObservableProperty] string _noGridDataAvailableText = SharedStrings.NoAdministratorRolesGridDataText;

    public AdministratorRolesPageViewModel(IRoleRepository roleQueries,
                                           IPremiseQueries premiseQueries,
                                           PremisesHelper premisesHelper,
                                           CommunityToolkit.Mvvm.Messaging.IMessenger messenger,
                                           IViewModelLocator viewModelLocator,
                                           IWindowLocator windowLocator,
                                           ILocalizationService localizationService,
                                           IDispatcherHelper dispatcherHelper) : base(messenger, localizationService, WizardConstants.AdministratorRolesTabId)
    {
        _roleQueries = roleQueries;
        _premiseQueries = premiseQueries;
        _premisesHelper = premisesHelper;
        _viewModelLocator = viewModelLocator;
        _windowLocator = windowLocator;
        _dispatcherHelper = dispatcherHelper;

        // The Name set here is the key that UpdateLocalization searches for, so the two strings
        // must stay identical or the button text will stop being relocalized.
        _overflowButtonBarItems =
        [
            new OverflowButtonBarItemViewModel() { Name = "ManageAdministratorRoles", Content = ManageAdministratorRolesButtonText, Command = ManageUserRolesCommand }
        ];

        // Registers the base class's RefreshLock with WPF so bindings can read AdministratorRoles
        // while it changes, even when the change comes from a non-UI thread.
        BindingOperations.EnableCollectionSynchronization(AdministratorRoles, RefreshLock);
    }

    public ObservableCollection<AdministratorRoleInformation> AdministratorRoles => _administratorRoles;
    [RelayCommand]
    void ManageUserRoles()
    {
        var wizardView = _windowLocator.ResolveWindow<ManageAdministratorRolesWizard>();
        var wizardViewModel = _viewModelLocator.Resolve<IxneZoWizardViewModelBase<ManageAdministratorRolesRoute>>();
        wizardViewModel.UserGuide = UserInterfaceConstants.AdministratorRolesWizardUserGuide;
        // If Resolve hands back the same view model instance on a later call, removing the handler
        // first keeps it from being attached twice and refreshing twice.
        wizardViewModel.WizardFinished -= ManageUserRolesWizardFinished;
        wizardViewModel.WizardFinished += ManageUserRolesWizardFinished;
        wizardView.DataContext = wizardViewModel;
        // ShowDialog blocks until the wizard closes; the grid is reloaded by the WizardFinished
        // handler, not after this call returns.
        wizardView.ShowDialog();
    }
    public ObservableCollection<OverflowButtonBarItemViewModel> OverflowButtonBarItems => _overflowButtonBarItems;
    public override void UpdateLocalization()
    {
        AdministratorRolesHeader = SharedStrings.AdministratorRoles;
        ManageAdministratorRolesButtonText = AdministratorRolesStrings.ManageAdministratorRoles;
        NoGridDataAvailableText = SharedStrings.NoAdministratorRolesGridDataText;

        // Copies the new localized text into the existing button item; without this it would keep
        // the text it was given at construction.
        var manageAdministratorRolesButton = OverflowButtonBarItems.FirstOrDefault(x => x.Name == "ManageAdministratorRoles");
        if (manageAdministratorRolesButton is not null)
            manageAdministratorRolesButton.Content = ManageAdministratorRolesButtonText;

        base.UpdateLocalization();
    }

    public override async Task GoToNextPage()
    {
        // ConfigureAwait(true) resumes on the captured context, so the button and property updates
        // in PopulateAdminRoles happen back on that context.
        var adminRolesData = await _roleQueries.GetNextPage().ConfigureAwait(true);
        await PopulateAdminRoles(adminRolesData).ConfigureAwait(true);
    }

    public override async Task GoToPreviousPage()
    {
        var adminRolesData = await _roleQueries.LoadPreviousSummary().ConfigureAwait(true);
        await PopulateAdminRoles(adminRolesData).ConfigureAwait(true);
    }
    public override async Task Refresh()
    {
        // A refresh asks for a first page of GridPageSize roles, whereas the next and previous
        // calls leave paging position to the repository.
        var adminRolesData = await _roleQueries.GetRoles(GridPageSize).ConfigureAwait(true);
        await PopulateAdminRoles(adminRolesData).ConfigureAwait(true);
    }
    async Task PopulateAdminRoles(RoleListResult adminRolesData)
    {
        // Clears the grid before mapping the new page, so the old rows are gone even if the new
        // page is empty.
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, AdministratorRoles.Clear);
        var roles = new List<AdministratorRoleInformation>();
        foreach (var role in adminRolesData.Roles)
        {
            var adminRoleInformation = new AdministratorRoleInformation()
            {
                ID = role.Id,
                Name = role.Name!,
                Description = role.GetDescription(),
                PremiseIds = role.GetGroupIds(),
                PremisesIconAndText = _premisesHelper.GetPremiseIconAndText(role.GetGroupIds()),
                UserRights = role.GetTags().Count,
                UserAmount = role.GetPriority()?.ToString() ?? "-"
            };
            roles.Add(adminRoleInformation);
        }
        IsNextButtonEnabled = _roleQueries.HasRoles();
        IsPreviousButtonEnabled = _roleQueries.HasAnyRole();

        // Adds all mapped rows in one dispatcher call rather than one call per row.
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, () => roles.ForEach(AdministratorRoles.Add));
        await UpdateOverflowButtonBarIsEnabled().ConfigureAwait(true);
    }
    async Task UpdateOverflowButtonBarIsEnabled()
    {
        var numberOfPremises = await _premiseQueries.CountPremisesAsync().ConfigureAwait(true);

        // For example, a count of 0 disables the bar, while 3 enables it.
        OverflowButtonBarIsEnabled = numberOfPremises != 0;
    }

    /// <summary>
    /// Refresh's task is started but not awaited, so this handler returns before the reload
    /// completes.
    /// </summary>
    void ManageUserRolesWizardFinished(object? sender, EventArgs? e) => Refresh();
}
