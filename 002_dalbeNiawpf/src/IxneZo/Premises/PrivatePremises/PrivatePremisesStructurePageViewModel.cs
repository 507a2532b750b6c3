/*
 * Drives a wizard page where the user marks premises as private by selecting them in a node viewer
 * and then edits their linked roles and locks. Initialize loads locks, a page of premises and the
 * roles, builds the working PrivatePremises list from the premises and keeps a cloned copy in
 * ExistingPrivatePremises as the baseline. Node selection replaces CurrentlySelectedPremises,
 * which feeds the computed display properties and opens the editor in single or multi edit mode
 * when every selected premise is private. Tagging, untagging and the editor's TaggedAsNonPrivate
 * event change PrivatePremises and the node descriptions. The public Get methods compare
 * PrivatePremises with the baseline per premise, so they need Initialize to have run.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

public partial class PrivatePremisesStructurePageViewModel : IxneZoWizardPageBase
{
    #region Private fields

    private readonly IPremiseQueries _premisesQueries;
    private readonly ILockRepository _lockQueries;
    private readonly IRoleRepository _roleQueries;

    /// <summary>
    /// Filled by Initialize with every lock identifier and handed to the editor in single edit
    /// mode; it stays empty until Initialize runs.
    /// </summary>
    private List<LockSummary> _locksCache = new();

    #endregion

    #region Public properties

    public string NotDisplayedText
    {
        get
        {
            // A zero count yields an empty string; any other count is formatted into the localized
            // message.
            if (NotDisplayedCount != 0)
            {
                return string.Format(ManagePrivatePremisesStrings.ReadOnlyPremisesAreNotDisplayed, NotDisplayedCount);
            }

            return string.Empty;
        }
    }

    public IEnumerable<PremiseSnapshot> DeletedPrivatePremises
    {
        get
        {
            // Premises whose loaded IsPrivate flag is set but which are no longer in the working
            // list, i.e. untagged during this session; for example, loaded private A and B with
            // only B still in PrivatePremises gives A.
            return Premises.Where(x => x.IsPrivate && !PrivatePremises.Select(y => y.Id).Contains(x.Id));
        }
    }

    public IEnumerable<PremiseSnapshot> NewPrivatePremises
    {
        get
        {
            // The reverse of DeletedPrivatePremises: premises not flagged private at load time
            // that are now in the working list.
            return Premises.Where(premise => !premise.IsPrivate && PrivatePremises.Select(privatePremise => privatePremise.Id).Contains(premise.Id));
        }
    }

    public bool? IsTagAsPrivatePremises
    {
        get
        {
            // Tri-state for the tag toggle: false when no selected premise is private (including
            // an empty selection), true when all are, null when mixed; for example, 3 selected
            // with 2 private gives null.
            if (CurrentlySelectedPremises.Exists(x => PrivatePremises.Select(y => y.Id).Contains(x.Id)))
            {
                if (CurrentlySelectedPremises.TrueForAll(x => PrivatePremises.Select(y => y.Id).Contains(x.Id)))
                {
                    return true;
                }

                return null;
            }

            return false;
        }
    }

    /// <summary>
    /// Gets the name of the selected premise.
    /// </summary>
    public string Name
    {
        get
        {
            // More than one selection shows a count, one shows the name looked up in Premises by
            // Id (Single throws unless exactly one match exists), none shows an empty string.
            switch (CurrentlySelectedPremises.Count)
            {
                case > 1:
                    return string.Format(ManagePrivatePremisesStrings.ValuesCount, CurrentlySelectedPremises.Count);
                case 1:
                    return Premises.Single(x => x.Id == CurrentlySelectedPremises[0].Id).Name;
                default:
                    return string.Empty;
            }
        }
    }

    public string PremisesTitle
    {
        get
        {
            if (CurrentlySelectedPremises.Count > 1)
            {
                return string.Format(SharedStrings.PremisesWithCount, CurrentlySelectedPremises.Count);
            }

            return SharedStrings.Premises;
        }
    }

    public string Type
    {
        get
        {
            switch (CurrentlySelectedPremises.Count)
            {
                case > 1:
                {
                    // Several selected premises of one type name show that name; mixed types show
                    // the count, so types "Room", "Room", "Hall" give the count text for 3.
                    var types = CurrentlySelectedPremises.Select(x => x.Type.Name).Distinct().ToList();
                    if (types.Count > 1)
                    {
                        return string.Format(ManagePrivatePremisesStrings.ValuesCount, CurrentlySelectedPremises.Count);
                    }

                    return types[0];
                }
                case 1:
                    return CurrentlySelectedPremises[0].Type.Name;
                default:
                    return string.Empty;
            }
        }
    }

    public string TypeIcon
    {
        get
        {
            // An icon is shown only when exactly one distinct icon is selected; an empty selection
            // gives zero icons and so an empty path.
            var icons = CurrentlySelectedPremises.Select(x => x.Type.Icon).Distinct().ToList();
            switch (icons.Count)
            {
                case 1:
                    return icons[0].PremiseIconToFullSvgPath();
                default:
                    return string.Empty;
            }
        }
    }

    #endregion

    #region Observable properties

    /// <summary>
    /// The generated setter raises change notifications for the listed computed properties;
    /// changing the list or value in place does not, which is why other methods call
    /// OnPropertyChanged themselves.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(NotDisplayedText))]
    [ObservableProperty] private int _notDisplayedCount;

    [ObservableProperty]
    private List<UserRoleItemViewModel> _allAvailableUserRoles = new();

    /// <summary>
    /// Assigning a new list refreshes Type, IsTagAsPrivatePremises, Name, PremisesTitle and
    /// TypeIcon; Add or Clear on the existing list does not.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(Type))]
    [NotifyPropertyChangedFor(nameof(IsTagAsPrivatePremises))]
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Name))]
    [NotifyPropertyChangedFor(nameof(PremisesTitle))]
    [NotifyPropertyChangedFor(nameof(TypeIcon))]
    private List<PremiseSnapshot> _currentlySelectedPremises = new();

    [ObservableProperty]
    private List<PrivatePremiseViewModel> _existingPrivatePremises = new();

    [ObservableProperty]
    private NodeViewerViewModel _premiseNodeViewerViewModel = new();

    [NotifyPropertyChangedFor(nameof(Name))]
    [ObservableProperty]
    private List<PremiseSnapshot> _premises = new();

    /// <summary>
    /// The working set of private premises that the tag commands and editor change; the Get methods
    /// compare it with ExistingPrivatePremises.
    /// </summary>
    [ObservableProperty] [NotifyPropertyChangedFor(nameof(IsTagAsPrivatePremises))]
    private List<PrivatePremiseViewModel> _privatePremises = new();
    [ObservableProperty] private PrivatePremisesEditorViewModel _privatePremisesEditorViewModel;

    #endregion

    #region Relay commands

    [RelayCommand]
    private void Close()
    {
        // Clear mutates the list without calling the generated setter, so the change is raised
        // explicitly before the viewer's selection is cleared as well.
        CurrentlySelectedPremises.Clear();
        OnPropertyChanged(nameof(CurrentlySelectedPremises));
        PremiseNodeViewerViewModel.SelectedNodes.Clear();
    }

    [RelayCommand]
    private async Task NodeSelectionChanged(NodeSelectionChanges changes)
    {
        // Combines the viewer's current selection with the added items and drops the removed ones;
        // duplicate ids are harmless because the filter below walks Premises, so each premise
        // appears at most once.
        var nodeIds = PremiseNodeViewerViewModel.GetSelectedNodes().Select(x => x.Id).ToList();
        nodeIds.AddRange(changes.AddedItems.Select(x => x.Id));
        nodeIds.RemoveAll(x => changes.RemovedItems.Select(y => y.Id).Contains(x));

        // Assigning a fresh list goes through the setter and refreshes every dependent display
        // property.
        CurrentlySelectedPremises = Premises.Where(x => nodeIds.Contains(x.Id)).ToList();
        if (CurrentlySelectedPremises.Any())
        {
            // When all selected premises are private premises, load them into the editor
            if (CurrentlySelectedPremises.TrueForAll(x => PrivatePremises.Select(y => y.Id).Contains(x.Id)))
            {
                // A mixed or fully non-private selection leaves the editor as it is.
                await InitializePrivatePremiseEditor();
            }
        }
    }

    [RelayCommand]
    private async Task TagAsPrivatePremises(bool? isChecked)
    {
        // A checked toggle (true) means untag; unchecked or mixed (false or null) means tag every
        // selected node, so a mixed selection becomes fully private.
        var value = isChecked is not true;

        foreach (var selectedNode in PremiseNodeViewerViewModel.SelectedNodes)
        {
            if (value == false)
            {
                // The selected premises are all private premises, the user wants to remove them as private premises
                // Remove the premise from the private premises list
                PrivatePremises.Remove(PrivatePremises.Single(x => x.Id == selectedNode.Id));

                // Remove the additional information
                selectedNode.Description = String.Empty;
                continue;
            }

            var premise = Premises.Single(x => x.Id == selectedNode.Id);
            selectedNode.Description = PremiseStrings.Private;

            // A premise that was not private at load time gets a fresh entry with no roles, no
            // locks and a null third argument.
            if (!PrivatePremises.Exists(x => x.Id == premise.Id) && !ExistingPrivatePremises.Exists(x => x.Id == premise.Id))
            {
                PrivatePremises.Add(new PrivatePremiseViewModel(
                    selectedNode.Id,
                    premise.Name,
                    null,
                    premise.Type,
                    new List<Guid>(),
                    new List<LockSummary>()));
            }

            // A premise that was private at load time is restored from a clone of its baseline
            // entry, bringing back its original links; already present entries are left untouched
            // by both checks.
            if (!PrivatePremises.Exists(x => x.Id == premise.Id) && ExistingPrivatePremises.Exists(x => x.Id == premise.Id))
            {
                PrivatePremises.Add(
                    ExistingPrivatePremises.Single(x => x.Id == premise.Id).Clone() as PrivatePremiseViewModel);
            }
        }

        // PrivatePremises was changed in place, so the toggle state is refreshed by hand.
        OnPropertyChanged(nameof(IsTagAsPrivatePremises));

        // Only tagging opens the editor; untagging leaves it as it is.
        if (value)
        {
            await InitializePrivatePremiseEditor();
        }
    }

    #endregion

    #region Constructor

    public PrivatePremisesStructurePageViewModel(IPremiseQueries premisesQueries, ILockRepository lockQueries, IRoleRepository roleQueries)
    {
        _premisesQueries = premisesQueries;
        _lockQueries = lockQueries;
        _roleQueries = roleQueries;
        // The editor shares the lock repository, and its TaggedAsNonPrivate event lets untagging
        // inside the editor update this page's list and nodes.
        PrivatePremisesEditorViewModel = new PrivatePremisesEditorViewModel(lockQueries);
        PrivatePremisesEditorViewModel.TaggedAsNonPrivate += TaggedAsNonPrivate;
        PageTitle = SharedStrings.PrivatePremises;
        UserGuide = UserInterfaceConstants.PrivatePremisesWizardUserGuide;
    }

    #endregion

    #region Private methods

    private void TaggedAsNonPrivate(object? sender, EventArgs e)
    {
        // Every premise currently loaded in the editor is removed from PrivatePremises and its
        // node description cleared; Single throws if an id is missing from either collection.
        foreach (var privatePremiseId in PrivatePremisesEditorViewModel.PrivatePremises.Select(x => x.Id))
        {
            // The premise was edited and is no longer a private premise.
            // Remove the premise from the model
            PrivatePremises.Remove(
                PrivatePremises.Single(x => x.Id == privatePremiseId));
            // Remove the additional information
            PremiseNodeViewerViewModel.Nodes.Single(x => x.Id == privatePremiseId).Description = string.Empty;
        }

        OnPropertyChanged(nameof(IsTagAsPrivatePremises));
    }

    partial void OnExistingPrivatePremisesChanged(List<PrivatePremiseViewModel> value)
    {
        // The subtitle shows the count of premises that were private at load time, or nothing when
        // there are none.
        PageSubTitle = value.Count != 0
            ? string.Format(SharedStrings.PremisesWithCount, value.Count)
            : string.Empty;
    }

    #endregion
    
    #region Overrides

    public override bool IsPageUpdated()
    {
        // The page is updated while the editor or one of its selectors is in edit mode
        var isEditing =
            PrivatePremisesEditorViewModel.PageState is IxneZoControlPageState.SingleEdit or IxneZoControlPageState.MultiEdit
            || PrivatePremisesEditorViewModel.PrivatePremisesRoleSelector?.PageState is IxneZoControlPageState.SingleEdit or IxneZoControlPageState.MultiEdit
            || PrivatePremisesEditorViewModel.PrivatePremisesLockSelector?.PageState is IxneZoControlPageState.SingleEdit or IxneZoControlPageState.MultiEdit;

        if (isEditing)
        {
            return true;
        }

        // Outside edit mode the base class decides whether the page has changes.
        return base.IsPageUpdated();
    }

    public override async Task Initialize()
    {
        // Cast throws if any returned identifier is not a LockSummary.
        var locks = (await _lockQueries.GetAllLockIdentifiers()).Cast<LockSummary>().ToList();
        _locksCache = locks;
        var premisesWithdetails = await _premisesQueries.GetPremisesPageWithTotalAsync(new PaginationQueryParameters());
        // The Count of the paged result feeds NotDisplayedText.
        NotDisplayedCount = premisesWithdetails.Count;
        var roles = (await _roleQueries.GetRoles(new RoleQueryParameters())).ToList();

        Premises = premisesWithdetails.Value;
        // The mapper builds the working list from the loaded premises and all roles.
        PrivatePremises = Premises.ToPrivatePremiseViewModelList(roles);

        // Clears IsPrivate on every snapshot without a working entry, so the flag matches
        // PrivatePremises at load and DeletedPrivatePremises and NewPrivatePremises start out
        // empty.
        foreach (var privatePremise in Premises)
        {
            if (PrivatePremises.Exists(x => x.Id == privatePremise.Id))
            {
                continue;
            }

            privatePremise.IsPrivate = false;
        }

        // The cloned list is the baseline every Get method compares against.
        ExistingPrivatePremises = PrivatePremises.Select(x => (PrivatePremiseViewModel)x.Clone()).ToList();

        // Only Basic roles are offered, so other role types never appear in the role results
        // below.
        AllAvailableUserRoles = roles.Where(x => x.Type == RoleType.Basic)
            .Select(x => new UserRoleItemViewModel(x.Id, x.Name)).ToList();

        // The node viewer is built from the same premises result, and base.Initialize runs only
        // after the viewer is ready.
        await PremiseNodeViewerViewModel.InitializeAsync(
            premisesWithdetails.Value.ToNodeViewModelList(),
            Premises.ToNodeLinkList(),
            premisesWithdetails.Value.ToNodeTypeViewModelList());
        await base.Initialize();
    }

    private async Task InitializePrivatePremiseEditor()
    {
        // Single edit receives the lock cache, while multi edit gets only the matching private
        // entries and the roles.
        if (CurrentlySelectedPremises.Count <= 1)
        {
            // A single premise was selected, enter single edit mode
            await PrivatePremisesEditorViewModel.InitializeSingleEdit(
                PrivatePremises.Single(x => x.Id == CurrentlySelectedPremises[0].Id), AllAvailableUserRoles,
                _locksCache);
            return;
        }

        // Multiple premises were selected, enter multi edit mode
        await PrivatePremisesEditorViewModel.InitializeMultiEdit(
            PrivatePremises.Where(x => CurrentlySelectedPremises.Select(y => y.Id).Contains(x.Id)).ToList(),
            AllAvailableUserRoles);
    }

    #endregion
    
    #region Public methods
    
    /// <summary>
    /// Gets the removed linked locks.
    /// </summary>
    public IEnumerable<LockSummary> GetRemovedLinkedLocks(Guid privatePremiseId)
    {
        // Ids linked at load time minus ids linked now; for baseline {L1, L2} and current {L2, L3}
        // the result is L1, returned as the baseline's LockSummary objects. Single throws unless
        // the premise is in both lists.
        var currentlyLinkedLocksIds = ExistingPrivatePremises.Single(x => x.Id == privatePremiseId).LinkedLocks
            .Select(x => x.Id);
        var newLinkedLocksIds = PrivatePremises.Single(x => x.Id == privatePremiseId).LinkedLocks
            .Select(x => x.Id);

        var removedIds = currentlyLinkedLocksIds.Except(newLinkedLocksIds);

        return ExistingPrivatePremises.Single(x => x.Id == privatePremiseId).LinkedLocks
            .Where(x => removedIds.Contains(x.Id));
    }

    /// <summary>
    /// Gets the IDs of the locks which should be available and unavailable for the private premise.
    /// </summary>
    public IEnumerable<Guid> GetAllLockIds(Guid privatePremiseId)
    {
        // Returns the currently linked lock ids, with no comparison against the baseline.
        return PrivatePremises.Single(x => x.Id == privatePremiseId).LinkedLocks
            .Select(x => x.Id);
    }

    /// <summary>
    /// Gets the IDs of the roles which should be selected or not selected for the private premise.
    /// </summary>
    public IEnumerable<Guid> GetAllRoleIds(Guid privatePremiseId)
    {
        // Returns the currently linked role ids, with no comparison against the baseline.
        return PrivatePremises.Single(x => x.Id == privatePremiseId).LinkedRoleIds;
    }

    /// <summary>
    /// Gets the removed linked roles.
    /// </summary>
    public IEnumerable<JaldaTra.Application.ResourceKey> GetRemovedLinkedRoles(Guid privatePremiseId)
    {
        // Baseline role ids minus current ones; an id is reported only if it belongs to a role in
        // AllAvailableUserRoles, so only Basic roles appear.
        var currentlyLinkedRoleIds = ExistingPrivatePremises.Single(x => x.Id == privatePremiseId).LinkedRoleIds;
        var newlyLinkedRoleIds = PrivatePremises.Single(x =>x.Id == privatePremiseId).LinkedRoleIds;

        var removedIds = currentlyLinkedRoleIds.Except(newlyLinkedRoleIds);

        return AllAvailableUserRoles.Where(x => removedIds.Contains(x.Id))
            .Select(x => new JaldaTra.Application.ResourceKey(x.Name, x.Id, false));
    }
    
    /// <summary>
    /// Gets the existing locks.
    /// </summary>
    public IEnumerable<LockSummary> GetExistingLocks(Guid privatePremiseId)
    {
        // Reads the working entry's ExistingLocks, not the baseline.
        return PrivatePremises.Single(x => x.Id == privatePremiseId).ExistingLocks;
    }

    /// <summary>
    /// Gets the newly added linked locks.
    /// </summary>
    public IEnumerable<LockSummary> GetAddedLinkedLocks(Guid privatePremiseId, bool isEditing = true)
    {
        // With isEditing false every current link is returned, which needs no baseline entry;
        // otherwise only the links missing from the baseline are returned.
        var currentlyLinkedLocks = PrivatePremises.Single(x => x.Id == privatePremiseId).LinkedLocks;
        if (isEditing is false)
        {
            return currentlyLinkedLocks;
        }

        var currentlyLinkedLocksIds = ExistingPrivatePremises.Single(x => x.Id == privatePremiseId).LinkedLocks
            .Select(x => x.Id);

        var newLinkedLocksIds = currentlyLinkedLocks.Select(x => x.Id);
        // For baseline {L1, L2} and current {L2, L3} the added set is L3.
        var addedIds = newLinkedLocksIds.Except(currentlyLinkedLocksIds);

        return PrivatePremises.Single(x => x.Id == privatePremiseId).LinkedLocks.Where(x => addedIds.Contains(x.Id));
    }

    /// <summary>
    /// Gets the newly added linked roles.
    /// </summary>
    public IEnumerable<JaldaTra.Application.ResourceKey> GetAddedLinkedRoles(Guid privatePremiseId, bool isEditing = true)
    {
        // Same split as GetAddedLinkedLocks, with role ids resolved to names through
        // AllAvailableUserRoles.
        var currentlyLinkedRoles = PrivatePremises.Single(x => x.Id == privatePremiseId).LinkedRoleIds;
        if (isEditing is false)
        {
            return AllAvailableUserRoles.Where(x => currentlyLinkedRoles.Contains(x.Id))
                .Select(x => new JaldaTra.Application.ResourceKey(x.Name, x.Id, false));
        }
        
        var addedIds = currentlyLinkedRoles.Except(ExistingPrivatePremises.Single(x => x.Id == privatePremiseId).LinkedRoleIds);

        return AllAvailableUserRoles.Where(x => addedIds.Contains(x.Id))
            .Select(x => new JaldaTra.Application.ResourceKey(x.Name, x.Id, false));
    }

    /// <summary>
    /// Gets the existing linked roles.
    /// </summary>
    public IEnumerable<JaldaTra.Application.ResourceKey> GetExistingLinkedRoles(Guid privatePremiseId)
    {
        // Reads the baseline only, so edits made this session are not reflected.
        var currentlyLinkedRoles = ExistingPrivatePremises.Single(x =>x.Id == privatePremiseId).LinkedRoleIds;
        return AllAvailableUserRoles.Where(x => currentlyLinkedRoles.Contains(x.Id))
            .Select(x => new JaldaTra.Application.ResourceKey(x.Name, x.Id, false));
    }
    
    /// <summary>
    /// Gets the existing linked locks.
    /// </summary>
    public IEnumerable<LockSummary> GetExistingLinkedLocks(Guid privatePremisesId)
    {
        // Returns the baseline's linked locks; Single throws when the premise was not private at
        // load time.
        return ExistingPrivatePremises.Single(x => x.Id == privatePremisesId).LinkedLocks;
    }
    
    #endregion
}
