/*
 * Runs a list wizard for programming keys. It loads all users and the key page, builds one page
 * view model per key with its administrator choices, and turns edited pages back into key records.
 * Initialize runs the base load, marks pages whose key is not Created or Programmed as Updated,
 * then validates. Validation first removes surplus empty administrator selectors on every page. A
 * duplicated page is reset to a blank seed key with a newly generated title.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Application.Programming;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.ProgrammingKeys;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

public partial class ManageProgrammingKeysPageViewModel
    : WizardListPageBase<
        ManageProgrammingKeyPageViewModel,
        JaldaTra.Application.Programming.ProgrammingKey>
{
    private readonly IUserRepository _userQueries;
    private readonly IProgrammingKeyQuery _programmingKeyQueries;
    private readonly IDebouncerFactory _debouncerFactory;

    [ObservableProperty] private Guid _pageId;

    [ObservableProperty] private List<AdministratorInformationViewModel> _allAdminUsers = [];
    /// <summary>
    /// Users linked to keys who match no user in the repository. They are shown as existing links
    /// but are not offered as selectable administrators.
    /// </summary>
    private List<AdministratorInformationViewModel> _allLinkedNonAdminUsers = [];

    public ManageProgrammingKeysPageViewModel(
        IUserRepository userQueries,
        IProgrammingKeyQuery programmingKeyQueries,
        IDebouncerFactory debouncerFactory)
        : base(ProgrammingKeysStrings.ProgrammingKeys, true)
    {
        _userQueries = userQueries;
        _programmingKeyQueries = programmingKeyQueries;
        _debouncerFactory = debouncerFactory;
        // Duplicated pages copy the source page's data, so OnPageDuplicated clears it.
        PageDuplicated += OnPageDuplicated;
        UserGuide = UserInterfaceConstants.ProgrammingKeysWizardUserGuide;
    }

    public override string GetSingularName()
    {
        return SharedStrings.Key;
    }

    public override string GetPluralName()
    {
        return SharedStrings.Keys;
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        foreach (var page in Pages)
        {
            // Pages whose key is Created or Programmed keep their state. Any other Existing page
            // becomes Updated.
            if (page.ProgrammingKey.State is ProgrammingKeyState.Created or ProgrammingKeyState.Programmed)
                continue;

            if (page.PageState == IxneZoControlPageState.Existing)
                page.PageState = IxneZoControlPageState.Updated;
        }

        ValidateAll();
    }

    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        foreach (var manageProgrammingKeyPageViewModel in Pages)
            manageProgrammingKeyPageViewModel.RemoveUnnecessaryEmptyAdministratorSelectors();
        return base.ValidateAll(highlightErrors, preserveExistingErrors);
    }

    protected override string GetNewPageTitle(ManageProgrammingKeyPageViewModel page)
    {
        return string.IsNullOrEmpty(page.PageTitle) ? ProgrammingKeysStrings.NewProgrammingKey ?? string.Empty : page.PageTitle;
    }

    protected override Task<bool> IsPageDeletable(Guid pageId)
    {
        // Counts pages in the New, Existing or Updated state. Pages in any other state are
        // ignored.
        var pagesWithError = Pages.Where(o => o.PageState is IxneZoControlPageState.New or
                                              IxneZoControlPageState.Existing or
                                              IxneZoControlPageState.Updated).ToList();

        // With zero or several such pages, every page may be deleted. With exactly one, only other
        // pages may be. For example, with A Existing and B in another state, deleting A returns
        // false and deleting B returns true.
        if (pagesWithError.Count != 1)
            return Task.FromResult(true);

        return Task.FromResult(pagesWithError.All(o => o.PageId != pageId));
    }

    protected override void OnPageValidated(ManageProgrammingKeyPageViewModel page, bool isValid)
    {
        page.UpdateProgrammingErrorVisibility();
    }

    protected override async Task<IList<JaldaTra.Application.Programming.ProgrammingKey>> InitializeListWizard()
    {
        var users = await _userQueries.GetAllUsers();
        AllAdminUsers = (from x in users
                select new AdministratorInformationViewModel(x.Id, x.FirstName, x.LastName))
            .ToList();

        var programmingKeys = await _programmingKeyQueries.GetKeyPage();
        // Keeps only key entries whose Id matches no known user. Their Name and Label fill the
        // first-name and last-name slots.
        _allLinkedNonAdminUsers = (from user in programmingKeys.Entries.Where(user => AllAdminUsers.All(admin => admin.Id != user.Id))
            select new AdministratorInformationViewModel(user.Id, user.Name, user.Label)).ToList();

        // Only the keys are returned. The user lists are stored on this object for DataToView.
        return programmingKeys.Keys;
    }

    protected override ManageProgrammingKeyPageViewModel DataToView(JaldaTra.Application.Programming.ProgrammingKey source,
        bool isNew)
    {
        // Linked users come from both lists, so links to non-repository users still show. Order
        // follows AllAdminUsers and then non-admins, not the order of UserIds.
        var linkedAdmins = AllAdminUsers.Concat(_allLinkedNonAdminUsers)
            .Where(o => source.UserIds.Contains(o.Id)).ToList();

        // Each page gets its own copy of the admin list.
        return new ManageProgrammingKeyPageViewModel(source, new List<AdministratorInformationViewModel>(AllAdminUsers),
            linkedAdmins,
            _debouncerFactory);
    }

    protected override JaldaTra.Application.Programming.ProgrammingKey ViewToData(ManageProgrammingKeyPageViewModel view)
    {
        return new JaldaTra.Application.Programming.ProgrammingKey(
            view.PageId,
            view.ProgrammingKey.State,
            view.ProgrammingKey.SerialNumber,
            view.ProgrammingKey.HardwareVersion,
            view.ProgrammingKey.SoftwareVersion,
            view.Label,
            view.ProgrammingKey.IsActive,
            (from x in view.AdministratorSelectionControls
                where x.SelectedAdministrator != null
                select x.SelectedAdministrator.Id).ToList(),
            view.IsAdministratorListRestricted);
    }

    protected override JaldaTra.Application.Programming.ProgrammingKey EmptySeedData()
    {
        // Blank key: new Guid, Created state, serial 0, empty texts, inactive, no users,
        // unrestricted.
        return new JaldaTra.Application.Programming.ProgrammingKey(
            Guid.NewGuid(),
            ProgrammingKeyState.Created,
            0,
            string.Empty,
            string.Empty,
            string.Empty,
            false,
            [],
            false);
    }

    private void OnPageDuplicated(object? sender, ManageProgrammingKeyPageViewModel e)
    {
        // Reset all relevant data
        e.Label = string.Empty;
        // Replacing the key drops the copied state, serial and versions.
        e.ProgrammingKey = EmptySeedData();
        e.ErrorState = ProgrammingKeyErrorState.None;
        e.OriginalPageTitle = string.Empty;
        // Both titles are blank when GenerateTitle is called, so the copied title is gone.
        e.PageTitle = string.Empty;

        e.PageTitle = GenerateTitle(e);
        // The original title equals the generated one, so the new page does not start out renamed.
        e.OriginalPageTitle = e.PageTitle;

        e.IsAdministratorListRestricted = false;

        e.IsDeleteCommandVisible = true;

        // A page always keeps at least one selector. If none remain, an empty one is added with
        // the page's available administrators.
        if (!e.AdministratorSelectionControls.Any())
            e.AdministratorSelectionControls.Add(new AdministratorSelectionControlViewModel
            {
                SelectedAdministrator = null,
                AvailableAdministrators = e.AvailableAdministrators.ToObservableCollection()
            });

        // Refreshes the count text after the selectors are reset.
        e.UpdateAdministratorCountDescription();
    }
}
