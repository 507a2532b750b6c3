/*
 * Turns a list of data entities into an editable list of sub-pages and tracks which entities were
 * loaded, added, edited or deleted. Initialize loads entities through InitializeListWizard and
 * adds each one as an Existing page. Add, duplicate, delete, rename, select and context-menu
 * events from ListControl are handled here or raised again as this page's own events. Every page,
 * whether loaded, added, seeded or duplicated, goes through the private AddPage, which assigns its
 * id, title and state, can hook validation listeners, and then adds it to ListControl.Pages and
 * AllPages. Subclasses supply the view/entity conversions, the names and the seed data.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Application.Common;
using JaldaTra.Shared;

namespace dalbeNia.wpf.Controls.Wizard;

public abstract partial class WizardListPageBase<TView, TData> : IxneZoWizardPageBase
    where TView : ListControlPageViewModelBase
    where TData : IDataEntity
{
    /// <summary>
    /// First suffix used when no numbered copy of a title exists yet, so the second "Stop" becomes
    /// "Stop (2)".
    /// </summary>
    private const int IndexStartingPoint = 2;
    /// <summary>
    /// When false, AddPage neither subscribes to property changes nor validates the new page.
    /// </summary>
    private readonly bool _automaticValidation;
    [ObservableProperty]
    private ListControlViewModel<TView> _listControl = new();

    public event EventHandler<TView>? PageAdded;
    public event EventHandler<TView>? PageDuplicated;
    public event EventHandler<TView>? PageDeleted;
    public event EventHandler<TView>? PageRenameRequested;
    public event EventHandler? PageCountChanged;
    public event EventHandler? ListInitialized;
    public event EventHandler<Guid>? ContextMenuOpened;
    public event EventHandler<TView>? SelectedPageChanged;

    public ObservableCollection<TView> Pages => ListControl.Pages.ToObservableCollection();

    /// <summary>
    /// Initialize sets this to the pages already in the list control. AddPage appends to it and
    /// deletion removes from it, and the updated and current entity lists are built from it.
    /// </summary>
    protected List<TView> AllPages = [];
    /// <summary>
    /// Pages created in this session, as opposed to pages loaded from InitializeListWizard.
    /// Deletion removes them here because they have no initial entity to record as deleted.
    /// </summary>
    private readonly List<TView> _notPersistedViews = [];

    public List<TData> InitialEntities => _initialEntities;
    public List<TData> DeletedEntities => _deletedEntities;
    /// <summary>
    /// Only Updated pages are included. New pages are reported through AddedEntities instead.
    /// </summary>
    public List<TData> UpdatedEntities => AllPages.Where(x => x.PageState == IxneZoControlPageState.Updated).Select(ViewToData).ToList();
    public List<TData> CurrentEntities => AllPages.Select(ViewToData).ToList();
    public List<TData> AddedEntities => _notPersistedViews.Select(ViewToData).ToList();
    /// <summary>
    /// Deleted initial entities stay in InitialEntities, so they are still part of this list.
    /// </summary>
    public List<TData> AllEntities => [.. AddedEntities, .. InitialEntities];

    /// <summary>
    /// Counts initial entities even after they have been deleted.
    /// </summary>
    protected int EntityCount => _notPersistedViews.Count + InitialEntities.Count;

    private readonly List<TData> _initialEntities = [];
    private readonly List<TData> _deletedEntities = [];

    protected WizardListPageBase(string pageTitle, bool automaticValidation = true)
    {
        PageTitle = pageTitle;
        ListControl.PageAdded += OnPageAdded;
        ListControl.PageDuplicated += OnPageDuplicated;
        ListControl.PageDeleted += OnPageDeleted;
        ListControl.PageRename += OnPageRename;
        ListControl.SelectedPageChanged += OnSelectedPageChanged;
        ListControl.ContextMenuOpened += OnContextMenuOpened;
        _automaticValidation = automaticValidation;
    }

    /// <summary>
    /// The selection is taken from the pages present before the loaded entities are added. Each
    /// loaded entity keeps its own Id as PageId, which is how deletion later finds it in
    /// InitialEntities.
    /// </summary>
    public override async Task Initialize()
    {
        await base.Initialize();
        AllPages = ListControl.Pages.ToList();
        ListControl.SelectedPage = ListControl.Pages.FirstOrDefault();
        var entities = await InitializeListWizard();
        foreach (var data in entities)
        {
            _initialEntities.Add(data);
            AddPage(
                page: DataToView(data, false),
                id: data.Id,
                title: data.Name,
                state: IxneZoControlPageState.Existing
            );
        }

        UpdatePageSubTitle();
        ListInitialized?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Only New, Updated and Deleted pages are validated and counted, so Existing pages never
    /// affect the result, and an empty set returns true.
    /// </summary>
    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        var pages = Pages.Where(x =>
            x.PageState is IxneZoControlPageState.New or IxneZoControlPageState.Updated
                or IxneZoControlPageState.Deleted).ToList();
        // ValidatePage normally refreshes the subtitle, so it is refreshed here when no page gets
        // validated.
        if (pages.Count == 0)
            UpdatePageSubTitle();

        foreach (var page in pages)
        {
            ValidatePage(page.PageId, highlightErrors, preserveExistingErrors);
        }

        return pages.All(x => !x.HasErrors);
    }

    public override bool IsPageUpdated()
    {
        if (AllPages.Any(page => page.PageState is IxneZoControlPageState.Updated or IxneZoControlPageState.Deleted))
            return true;

        return base.IsPageUpdated();
    }

    /// <summary>
    /// Override to veto a deletion. HandlePageDeletionAsync awaits this before it removes anything.
    /// </summary>
    protected virtual Task<bool> IsPageDeletable(Guid pageId)
    {
        return Task.FromResult(true);
    }

    public abstract string GetSingularName();

    /// <summary>
    /// The seed entity becomes a new view, and AddPage gives it a fresh Guid and a generated title
    /// because both are passed as null.
    /// </summary>
    protected virtual void OnPageAdded(object? sender, EventArgs eventArgs)
    {
        var data = EmptySeedData();
        var view = DataToView(data, true);
        var newView = AddPage(view, null, null, null, IxneZoControlPageState.New);
        _notPersistedViews.Add(newView);
        ListControl.SelectedPage = newView;
        PageState = IxneZoControlPageState.Updated;
    }

    protected virtual void OnPageValidated(TView page, bool isValid)
    {
        // Nothing to see here, move along...
    }

    /// <summary>
    /// Converts the current view, so the result carries unsaved edits rather than the entity as it
    /// was loaded. Throws when no page has the id.
    /// </summary>
    protected TData GetEntity(Guid id)
    {
        var view = AllPages.Find(x => x.PageId == id) ??
                   throw new InvalidOperationException($"Entity with id {id} not found");
        return ViewToData(view);
    }

    /// <summary>
    /// For example, three pages with a plural name of "Stops" give "3 stops", and zero pages give
    /// an empty string.
    /// </summary>
    protected string GetPageSubtitle()
    {
        string result;
        switch (Pages.Count)
        {
            case 0:
                result = string.Empty;
                break;
            case 1:
                result = $"{Pages.Count} {GetSingularName().ToLower()}";
                break;
            default:
                result = $"{Pages.Count} {GetPluralName().ToLower()}";
                break;
        }

        return result;
    }

    public abstract string GetPluralName();

    /// <summary>
    /// Unlike OnPageAdded, this keeps the source's Id and Name, but the page is still New and
    /// counted as not persisted.
    /// </summary>
    protected void AddPage(TData source)
    {
        var view = DataToView(source, true);
        var newView = AddPage(view, null, source.Id, source.Name, IxneZoControlPageState.New);
        _notPersistedViews.Add(newView);
        ListControl.SelectedPage = newView;
        PageState = IxneZoControlPageState.Updated;
    }

    protected abstract string GetNewPageTitle(TView page);

    /// <summary>
    /// If "Stop" is taken, GetNextAvailableTitle picks the next free number, such as "Stop (2)".
    /// </summary>
    protected string GenerateTitle(TView page)
    {
        var defaultPageTitle = GetNewPageTitle(page);
        if (Pages.All(x => x.PageTitle != defaultPageTitle))
            return defaultPageTitle;

        return GetNextAvailableTitle(defaultPageTitle);
    }

    /// <summary>
    /// Looks the page up in Pages, so an id that is not in the list control counts as valid and
    /// nothing is changed.
    /// </summary>
    protected bool ValidatePage(Guid pageId, bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        var page = Pages.SingleOrDefault(x => x.PageId == pageId);
        if (page == null)
            return true;

        var isValid = page.ValidateAll(highlightErrors, preserveExistingErrors);
        page.ShowWarningDescription = !isValid;
        page.Description = !isValid
            ? SharedStrings.InformationMissing
            : page.GetDefaultSubtitle();

        UpdatePageSubTitle();
        OnPageValidated(page, isValid);
        return isValid;
    }

    /// <summary>
    /// Revalidates on every change. Only Existing pages move to Updated; New and Deleted states are
    /// left alone.
    /// </summary>
    private void OnValidatablePropertyChanged(ListControlPageViewModelBase? parentPage)
    {
        if (parentPage == null)
            return;

        ValidatePage(parentPage.PageId);

        if (parentPage.PageState != IxneZoControlPageState.Existing) return;

        parentPage.PageState = IxneZoControlPageState.Updated;
    }

    /// <summary>
    /// On the first call, page must itself be the list page. Nested validators found through its
    /// properties report their changes against that top page. Only objects present at subscription
    /// time are hooked, so items added to a collection later raise nothing.
    /// </summary>
    private void ListenToValidatablePropertyChangedRecursive(ObservableValidatorBase? page, ListControlPageViewModelBase? parentPage = null)
    {
        if (page == null)
            return;

        if (parentPage == null)
        {
            if (page is not ListControlPageViewModelBase modelPage)
                throw new InvalidOperationException("Page has to be ListControlPageViewModelBase");

            parentPage = modelPage;
        }

        page.ValidatablePropertyChanged += (_, _) => OnValidatablePropertyChanged(parentPage);

        var obj = typeof(ObservableValidatorBase);

        // find all the properties for the ObservableValidatorBase
        // if the property is a collection, then also listen to the
        // properties of the collection items

        var properties = page.GetType().GetProperties();
        foreach (var property in properties)
        {
            // Properties marked with SkipValidation are skipped along with everything beneath
            // them.
            if (property.GetCustomAttributes(typeof(SkipValidationAttribute), true).Any()) continue;

            if (property.PropertyType.IsSubclassOf(obj) &&
                property.GetValue(page) is ObservableValidatorBase value)
            {
                ListenToValidatablePropertyChangedRecursive(value, parentPage);
                continue;
            }

            // A collection is only walked when it is generic and its first type argument is a
            // validator type, for example a List of validators.
            if (!typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType)) continue;
            if (!property.PropertyType.IsGenericType) continue;
            if (!obj.IsAssignableFrom(property.PropertyType.GetGenericArguments()[0])) continue;

            if (property.GetValue(page) is not System.Collections.IEnumerable collection) continue;

            foreach (var item in collection)
            {
                if (item is ObservableValidatorBase subPage)
                    ListenToValidatablePropertyChangedRecursive(subPage, parentPage);
            }
        }
    }

    /// <summary>
    /// Duplicate has already added the page as New through AddPage; here it is also counted as not
    /// persisted and selected. PageDuplicated is raised before that happens.
    /// </summary>
    private void OnPageDuplicated(object? sender, Guid guid)
    {
        var newPage = Duplicate(guid);
        PageDuplicated?.Invoke(this, newPage);
        _notPersistedViews.Add(newPage);
        ListControl.SelectedPage = newPage;
    }

    private void OnPageRename(object? sender, Guid pageId)
    {
        PageRenameRequested?.Invoke(this, ListControl.Pages.Single(x => x.PageId == pageId));
    }

    private void OnPageDeleted(object? sender, Guid e)
    {
        // The returned task is not awaited, so the event handler returns before deletion
        // completes.
        HandlePageDeletionAsync(e);
    }

    private async Task HandlePageDeletionAsync(Guid pageId)
    {
        var isDeletable = await IsPageDeletable(pageId);
        if (!isDeletable)
            return;

        var page = ListControl.Pages.Single(x => x.PageId == pageId);
        // A match means the page was loaded at Initialize, so its entity is recorded as deleted;
        // otherwise the page only leaves the not-persisted list.
        var entity = InitialEntities.SingleOrDefault(x => x.Id == pageId);
        ListControl.Pages.Remove(page);
        AllPages.Remove(page);
        if (entity != null)
        {
            _deletedEntities.Add(entity);
        }
        else
        {
            _notPersistedViews.Remove(page);
        }

        // Revalidates the remaining pages, which also refreshes the subtitle and warning counts.
        ValidateAll();
        PageDeleted?.Invoke(this, page);
        PageCountChanged?.Invoke(this, EventArgs.Empty);
        PageState = IxneZoControlPageState.Updated;
    }

    private void OnContextMenuOpened(object? sender, Guid pageId)
    {
        ContextMenuOpened?.Invoke(this, pageId);
    }

    private void OnSelectedPageChanged(object? sender, TView e)
    {
        SelectedPageChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Parenthesised parts are stripped first, so "Stop (4)" becomes "Stop". With existing "Stop
    /// (2)" and "Stop (5)" the result is "Stop (6)"; with no numbered copy it is "Stop (2)".
    /// </summary>
    private string GetNextAvailableTitle(string defaultPageTitle)
    {
        defaultPageTitle = Regex.Replace(defaultPageTitle, @"\s*\(.*?\)", "").Trim();
        var regex = new Regex(@"^" + Regex.Escape(defaultPageTitle) + @"\s\((\d+)\)$");
        var existingNumbers = ListControl.Pages.Select(x => x.PageTitle)
            .Select(title => regex.Match(title))
            .Where(match => match.Success)
            .Select(match => int.Parse(match.Groups[1].Value))
            .ToList();

        var nextNumber = existingNumbers.Any() ? existingNumbers.Max() + 1 : IndexStartingPoint;

        return $"{defaultPageTitle} ({nextNumber})";
    }

    protected abstract Task<IList<TData>> InitializeListWizard();
    protected abstract TView DataToView(TData source, bool isNew);
    protected abstract TData ViewToData(TView view);
    protected abstract TData EmptySeedData();

    /// <summary>
    /// Listeners are hooked before insertion. Validation runs after the page is in
    /// ListControl.Pages, because ValidatePage looks the page up there and would otherwise return
    /// true without validating. A null index appends the page; otherwise it is inserted at that
    /// position.
    /// </summary>
    private TView AddPage(TView page, int? index = null,
        Guid? id = null,
        string? title = null, IxneZoControlPageState? state = null)
    {
        page.PageId = id ?? Guid.NewGuid();
        page.PageTitle = title ?? GenerateTitle(page);
        page.UpdatePrimaryLabel(page.PageTitle);
        // Keeps the assigned title as the original one for later comparison by the page.
        page.OriginalPageTitle = page.PageTitle;
        page.PageState = state ?? IxneZoControlPageState.New;
        if (_automaticValidation)
        {
            ListenToValidatablePropertyChangedRecursive(page);
        }

        if (index == null)
        {
            ListControl.Pages.Add(page);
        }
        else
        {
            ListControl.Pages.Insert(index.Value, page);
        }

        AllPages.Add(page);
        if (_automaticValidation)
        {
            ValidatePage(page.PageId);
        }

        PageCountChanged?.Invoke(this, EventArgs.Empty);
        PageAdded?.Invoke(this, page);

        PageState = IxneZoControlPageState.Updated;
        return page;
    }

    /// <summary>
    /// The page is copied by converting to an entity and back as a new view with a new Guid, then
    /// inserted directly after the source. The copied title is visible to GetNewPageTitle during
    /// generation, but AddPage replaces it because no title is passed.
    /// </summary>
    private TView Duplicate(Guid id)
    {
        var page = ListControl.Pages.Single(x => x.PageId == id);
        var index = ListControl.Pages.IndexOf(page);
        var data = ViewToData(page);
        var newPage = DataToView(data, true);
        newPage.PageTitle = page.PageTitle;
        AddPage(newPage, index + 1);
        return newPage;
    }

    /// <summary>
    /// Warnings take precedence over the subtitle: more than one invalid page uses the plural
    /// format and exactly one uses the singular format, each given the invalid count and the total.
    /// A null format string yields an empty warning.
    /// </summary>
    private void UpdatePageSubTitle()
    {
        PageSubTitle = string.Empty;
        PageWarning = string.Empty;

        var invalidCount = Pages.Count(x => x.HasErrors);
        // For example, 2 invalid pages out of 5 pass 2 and 5 to the format, and the subtitle stays
        // empty.
        if (invalidCount > 1)
        {
            PageWarning = string.Format(WizardCommonStrings.WizardRouteRequireAttention ?? string.Empty, invalidCount, Pages.Count);
            return;
        }

        if (invalidCount == 1)
        {
            PageWarning = string.Format(WizardCommonStrings.WizardRouteRequiresAttention ?? string.Empty, invalidCount, Pages.Count);
            return;
        }

        PageSubTitle = GetPageSubtitle();
    }
}
