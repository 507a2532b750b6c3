/*
 * Drives a wizard that lists administrator roles, turning each stored role record into an editable
 * page and back, and lets the user pick a role's premises in a node tree viewer.
 * InitializeListWizard loads the premises, the current user's role ids and the roles, and has to
 * run before DataToView so that premise names and the current-user flag can be resolved. Each
 * page's premise button raises an event handled here, which loads the shared node viewer with that
 * page's premise ids and switches State to premise selection. GoBack copies the chosen nodes back
 * into the selected page and returns to role management, and every State change is passed on
 * through ManageAdministratorRolesPageStateChanged.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteDialog;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using dalbeNia.wpf.IxneZo.UserRoles;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Common;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;

public partial class ManageAdministratorRolesPageViewModel : WizardListPageBase<ManageAdministratorRolePageViewModel, DataRecord>
{
    private readonly IPremiseQueries _premiseQueries;
    private readonly IUserRightStringsHelper _userRightStringsHelper;

    private readonly IRoleRepository
        _roleQueries;

    private readonly IPermissionChecker _authorizationProvider;
    private readonly IDebouncerFactory _debouncerFactory;
    /// <summary>
    /// Ids of the roles held by the signed-in user. The list stays empty until InitializeListWizard
    /// runs, so pages built before that are never marked as the current user's role.
    /// </summary>
    private List<Guid> _currentUserRoleIds = [];
    private readonly IUserRepository _userQueries;

    public event EventHandler? ManageAdministratorRolesPageStateChanged;

    [ObservableProperty]
    private List<PremiseSnapshot> _premises = null!;

    /// <summary>
    /// Throws InvalidOperationException when no page is selected, so the commands that read it
    /// assume a page is active.
    /// </summary>
    private ManageAdministratorRolePageViewModel SelectedPage => ListControl.SelectedPage ?? throw new InvalidOperationException("Selected page is null");

    [ObservableProperty]
    private int _pagesWithPremisesMissing;

    [ObservableProperty]
    private string _selectPremisesSubText = string.Empty;

    [ObservableProperty]
    private ManageAdministratorRolesPageState _state;

    /// <summary>
    /// One viewer instance serves every page and is reloaded with a page's premise ids each time
    /// premise selection opens for that page.
    /// </summary>
    [ObservableProperty]
    private NodeViewerViewModel _nodeViewerViewModel;

    public ManageAdministratorRolesPageViewModel(IPremiseQueries premiseQueries, IRoleRepository roleQueries, IUserRepository userQueries, IPermissionChecker authorizationProvider, IDebouncerFactory debouncerFactory, IUserRightStringsHelper userRightStringsHelper) : base(SharedStrings.AdministratorRole, true)
    {
        _userQueries = userQueries;
        _premiseQueries = premiseQueries;
        _roleQueries = roleQueries;
        _authorizationProvider = authorizationProvider;
        _debouncerFactory = debouncerFactory;
        _userRightStringsHelper = userRightStringsHelper;
        _nodeViewerViewModel = new NodeViewerViewModel();
        UserGuide = UserInterfaceConstants.AdministratorRolesWizardUserGuide;
    }

    public override string GetPluralName()
    {
        return SharedStrings.Roles;
    }

    public override string GetSingularName()
    {
        return SharedStrings.Role;
    }

    [RelayCommand]
    public void GoBack()
    {
        // Maps the nodes ticked in the viewer back to premises, then replaces the page's premise
        // ids and its name-sorted display list before returning to role management.
        var selectedPage = SelectedPage;
        var nodes = NodeEditorMappers.ToPremiseCollection(NodeViewerViewModel.GetSelectedNodes());
        selectedPage.BasicInformationViewModel.PremiseIds = nodes.Select(x => x.Id).ToList();
        var viewablePremisesInformation = new ObservableCollection<VisiblePremisesInformation>();
        foreach (var item in nodes)
        {
            viewablePremisesInformation.Add(new VisiblePremisesInformation
            {
                PremisesName = item.Name,
                PremisesType = item.Type.Name
            });
        }

        State = ManageAdministratorRolesPageState.AdministratorRoleManagement;
        selectedPage.BasicInformationViewModel.AdministratorRolePremises = viewablePremisesInformation.OrderBy(x => x.PremisesName).ToObservableCollection();
    }

    [RelayCommand]
    public async Task PremiseSelectorUndo()
    {
        // Discards unsaved ticks by reloading the viewer with the premise ids last stored on the
        // page. Nothing happens if premises were never loaded.
        var premiseIds = SelectedPage.BasicInformationViewModel.PremiseIds;

        if (Premises != null)
        {
            await NodeViewerViewModel.InitializeAsync(Premises.ToNodeViewModelList(), Premises.ToNodeLinkList(), [], premiseIds);
        }
    }

    protected override string GetNewPageTitle(ManageAdministratorRolePageViewModel page)
    {
        // Falls back to the new user role text when the page has no title yet, and to an empty
        // string if that text is null.
        return string.IsNullOrEmpty(page.PageTitle) ? UserRoleStrings.NewUserRole ?? string.Empty : page.PageTitle;
    }

    protected override async Task<bool> IsPageDeletable(Guid pageId)
    {
        var page = Pages.FirstOrDefault(page => page.PageId.Equals(pageId));

        if (page == null)
        {
            return false;
        }

        // Roles with no users can be deleted without asking. For a role with users, for example
        // three, the dialog names the role and the count 3. Deletion goes ahead only when the
        // dialog closes with true, and cancelling or dismissing it yields false.
        if (page.UserCount > 0)
        {
            var dialogViewModel = new DeleteDialogViewModel(UserInterfaceConstants.WizardDialog)
            {
                CancelButtonText = DialogStrings.DeleteCancel,
                ConfirmButtonText = DialogStrings.DeleteConfirm,
                DialogTitle = DialogStrings.DeleteAdminRoleDialogTitle,
                Description = new ActionItem
                {
                    IsWarning = true,
                    Text = string.Format(DialogStrings.DeleteAdminRoleDescription, page.PageTitle, page.UserCount),
                }
            };

            var result = await DialogHost.Show(new DeleteDialog
            {
                DataContext = dialogViewModel,
            }, UserInterfaceConstants.WizardDialog);

            return result is bool boolValue && boolValue;
        }
        return true;

    }

    protected override ManageAdministratorRolePageViewModel DataToView(DataRecord source, bool isNew)
    {
        // Flags the page when the signed-in user holds this role, using the ids loaded by
        // InitializeListWizard.
        var isCurrentUserRole = _currentUserRoleIds.Contains(source.Id);

        // UserCount is taken from the record's GetPriority value, or 0 when that is null.
        // IsPageDeletable relies on it to decide whether to ask.
        var model = new ManageAdministratorRolePageViewModel(_authorizationProvider, _debouncerFactory, _userRightStringsHelper)
        {
            IsCurrentUserRole = isCurrentUserRole,
            UserCount = source.GetPriority() ?? default
        };

        model.BasicInformationViewModel.IsSelected = true;

        // Name, description and premises are filled in only when the premise list is loaded. The
        // rights loop below runs either way.
        if (Premises != null)
        {
            model.BasicInformationViewModel.Premises = Premises;
            model.BasicInformationViewModel.SelectPremiseClicked += OnSelectPremiseClicked;
            model.BasicInformationViewModel.AdministratorName = source.Name;
            model.BasicInformationViewModel.AdministratorRoleDescription = source.GetDescription();

            var premises = new List<VisiblePremisesInformation>();
            var premiseIds = new List<Guid>();

            // Group ids with no matching premise are skipped, so a role listing ids A and B where
            // only A is known shows just A. If none match, PremiseIds and the display list keep
            // their defaults.
            foreach (var item in source.GetGroupIds())
            {
                if (Premises.Find(p => p.Id == item) is { } premise)
                {
                    premiseIds.Add(premise.Id);
                    premises.Add(new VisiblePremisesInformation
                    {
                        PremisesName = premise.Name,
                        PremisesType = premise.Type.Name
                    });
                }
            }

            if (premises.Count > 0)
            {
                model.BasicInformationViewModel.PremiseIds = premiseIds;
                model.BasicInformationViewModel.AdministratorRolePremises = premises.OrderBy(x => x.PremisesName).ToObservableCollection();
            }
        }

        foreach (var userRight in source.GetTags())
        {
            // Ticks each right the record carries. Tags with no matching right in the page's list
            // are ignored, and SingleOrDefault throws if a right appears twice.
            if (model.UserRightsViewModel.UserRights.SingleOrDefault(x => x.UserRight == userRight) is { } userRightViewModel)
            {
                userRightViewModel.IsSet = true;
            }
        }

        return model;
    }

    protected override DataRecord ViewToData(ManageAdministratorRolePageViewModel view)
    {
        // Only ticked rights are saved, and the premise ids are passed as they stand on the page.
        return new DataRecord(
            view.PageId,
            view.BasicInformationViewModel.AdministratorName,
            view.BasicInformationViewModel.AdministratorRoleDescription,
            view.BasicInformationViewModel.PremiseIds!,
            view.UserRightsViewModel.UserRights.Where(x => x.IsSet).Select(x => x.UserRight).ToList());
    }

    protected override DataRecord EmptySeedData()
    {
        // A fresh id for each new role keeps pages distinct. The record starts with no premises
        // and no rights.
        return new DataRecord(Guid.NewGuid(), string.Empty, string.Empty, [], []);
    }

    protected override async Task<IList<DataRecord>> InitializeListWizard()
    {
        // Premises are loaded first because both the node viewer and DataToView resolve premise
        // ids against this list.
        Premises = await _premiseQueries.GetPremisesPageAsync(new PaginationQueryParameters());

        var currentUser = await _userQueries.GetCurrentUser();

        _currentUserRoleIds = currentUser.RoleIds;

        await NodeViewerViewModel.InitializeAsync(Premises.ToNodeViewModelList(), Premises.ToNodeLinkList());

        var adminRoles = (await _roleQueries.GetAdministratorRolesAsync()).ToList();
        var mainRole = await _roleQueries.GetMainAdministratorRoleAsync();

        // The main administrator role, when present, is placed at index 0 so it appears first in
        // the list.
        if (mainRole != null)
        {
            adminRoles.Insert(0, mainRole);
        }

        return adminRoles.Select(x => new DataRecord(x.Id, x.Name, x.GetDescription(), x.GetGroupIds().ToList(), x.GetTags(), x.GetPriority())).ToList();
    }

    private async void OnSelectPremiseClicked(object? sender, EventArgs e)
    {
        // Unlike the commands, this handler returns quietly when no page is selected instead of
        // throwing.
        if (ListControl.SelectedPage is not { } selectedPage)
        {
            return;
        }

        var premiseIds = selectedPage.BasicInformationViewModel.PremiseIds;

        if (Premises != null)
        {
            await NodeViewerViewModel.InitializeAsync(Premises.ToNodeViewModelList(), Premises.ToNodeLinkList(), [], premiseIds);
        }

        // The subtitle is the selection prompt, a space, then the role's name.
        SelectPremisesSubText = $"{AdministratorRolesStrings.ManageAdministratorRoles_SelectPremiseSubText} {selectedPage.BasicInformationViewModel.AdministratorName}";
        State = ManageAdministratorRolesPageState.PremiseSelection;
    }

    partial void OnStateChanged(ManageAdministratorRolesPageState value)
    {
        // The State setter calls this hook only when the value actually changes, so setting the
        // same state again raises no event.
        ManageAdministratorRolesPageStateChanged?.Invoke(this, EventArgs.Empty);
    }

}
