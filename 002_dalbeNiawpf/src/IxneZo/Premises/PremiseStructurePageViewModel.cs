/*
 * Drives a wizard page where premises and their parent-child links are edited as nodes and
 * relations in a node editor. Initialize loads premises and types, stores baseline copies in
 * ExistingPremises and ExistingPremiseLinks, and fills the editor from them; InitializeCreate
 * starts from an empty graph instead. Editor events (edit node, add several premises, move node)
 * open dialogs or set PageState to Updated. UpdatePremisesFromNodeEditor merges editor changes
 * back into Premises. The Get* methods compare Premises or the editor's nodes and relations
 * against the baselines to report added, edited and removed premises and links.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Premises.Dialogs;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.TimeZones;
using JaldaTra.Domain.TimeZones.Get;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Premises;

#pragma warning disable CS1591

public partial class PremiseStructurePageViewModel : IxneZoWizardPageBase, IDisposable
{
    private readonly IPremiseQueries _premiseQueries;
    private readonly ITimeZonesProvider _timeZonesProvider;
    private readonly IPermissionChecker _authorizationProvider;
    private readonly IKeyListProvider _premiseRolesHelper;
    /// <summary>
    /// Passed to both dialogs and to every DialogHost.Show call, so all dialogs open in the same
    /// host.
    /// </summary>
    public readonly string DialogHostIdentifier = UserInterfaceConstants.WizardDialog;

    /// <summary>
    /// Fallback until GetDefaultTimeZone replaces it; it is stamped on premises that
    /// UpdatePremisesFromNodeEditor adds.
    /// </summary>
    private string _timeZoneId = "UTC";
    /// <summary>
    /// Baselines are filled only by Initialize; after InitializeCreate alone they stay empty, so
    /// every premise and link counts as added.
    /// </summary>
    private List<PremiseSnapshotLink> _existingPremiseLinks = new();
    private List<PremiseSnapshot> _existingPremises = new();
    private NodeEditorViewModel _premiseNodeEditorViewModel = new();
    private List<PremiseSnapshot> _premises = new();
    private List<PremiseType> _premiseTypes = new();
    /// <summary>
    /// Stays empty unless the user holds both roles checked in Initialize; an empty list turns off
    /// adding in the editor.
    /// </summary>
    private List<IDataEntity> _managePremiseUserRoles = new();

    public PremiseStructurePageViewModel(
        IPremiseQueries premiseQueries,
        IKeyListProvider premiseRolesHelper,
        ITimeZonesProvider timeZonesProvider,
        IPermissionChecker authorizationProvider)
    {
        _premiseQueries = premiseQueries;
        _premiseRolesHelper = premiseRolesHelper;
        _timeZonesProvider = timeZonesProvider;
        _authorizationProvider = authorizationProvider;
        PageTitle = PremiseStrings.PremiseStructurePage_Title;
        Description = PremiseStrings.PremiseStructurePage_DescriptionNewPremises;

        // Handlers are attached to the editor instance that exists at construction, and Dispose
        // detaches them from the same property.
        PremiseNodeEditorViewModel.OnEditNode += OnEditNode;
        PremiseNodeEditorViewModel.OnAddMultiplePremisesToNode += OnAddMultiplePremisesToNode;
        PremiseNodeEditorViewModel.NodeLocationChanged += PremiseNodeEditorViewModelOnNodeLocationChanged;

        UserGuide = UserInterfaceConstants.PremisesWizardUserGuide;
    }

    /// <summary>
    /// List&lt;T&gt; compares by reference, so assigning any new list raises PropertyChanged even
    /// when its contents are identical.
    /// </summary>
    public List<PremiseSnapshotLink> ExistingPremiseLinks
    {
        get => _existingPremiseLinks;
        set
        {
            if (Equals(value, _existingPremiseLinks)) return;
            _existingPremiseLinks = value;
            OnPropertyChanged();
        }
    }

    public List<PremiseSnapshot> ExistingPremises
    {
        get => _existingPremises;
        set
        {
            if (Equals(value, _existingPremises)) return;
            _existingPremises = value;
            OnPropertyChanged();
        }
    }

    public NodeEditorViewModel PremiseNodeEditorViewModel
    {
        get => _premiseNodeEditorViewModel;
        set
        {
            if (Equals(value, _premiseNodeEditorViewModel)) return;
            _premiseNodeEditorViewModel = value;
            OnPropertyChanged();
        }
    }

    public List<PremiseSnapshot> Premises
    {
        get => _premises;
        set
        {
            if (Equals(value, _premises)) return;
            _premises = value;
            OnPropertyChanged();
        }
    }

    public List<PremiseType> PremiseTypes
    {
        get => _premiseTypes;
        set
        {
            if (Equals(value, _premiseTypes)) return;
            _premiseTypes = value;
            OnPropertyChanged();
        }
    }

    public override async Task Initialize()
    {
        // Replaces the new-premises description set in the constructor.
        Description = PremiseStrings.PremiseStructurePage_Description;
        Premises = await _premiseQueries.GetPremisesPageAsync(new PaginationQueryParameters());
        PremiseTypes = await _premiseQueries.GetPremiseTypesAsync();
        ExistingPremiseLinks = Premises.ToPremiseGroups();
        // Each premise is passed through Clone to form the baseline that GetEditedPremises
        // compares Premises against.
        ExistingPremises = Premises.Select(x => (PremiseSnapshot)x.Clone()).ToList();
        await PremiseNodeEditorViewModel.InitializeAsync(Premises.ToNodeViewModelList(), Premises.ToNodeLinkList().ToList(), PremiseTypes.ToNodeTypeViewModelList());
        // Both roles are required. If either is missing, the key list is never fetched.
        if (_authorizationProvider.HasRole("ManagePremises") && _authorizationProvider.HasRole("ManageRoles"))
        {
            _managePremiseUserRoles = await _premiseRolesHelper.GetKeyList();
        }

        // Also true when both roles are present but the fetched key list is empty.
        if (_managePremiseUserRoles.Count == 0)
        {
            PremiseNodeEditorViewModel.AddingAllowed = false;
        }

        var defaultTimeZone = await GetDefaultTimeZone();
        _timeZoneId = defaultTimeZone;
        // Runs only after premises, types, roles and time zone are loaded.
        await base.Initialize();
    }

    /// <summary>
    /// Unlike Initialize, this loads no premises, leaves Description unchanged and does not call
    /// base.Initialize.
    /// </summary>
    public async Task InitializeCreate(List<PremiseType> premiseTypes)
    {
        PremiseTypes = premiseTypes;
        await PremiseNodeEditorViewModel.InitializeAsync(new List<NodeViewModel>(), new List<NodeLink>(), premiseTypes.ToNodeTypeViewModelList());
        if (_authorizationProvider.HasRole("ManagePremises") && _authorizationProvider.HasRole("ManageRoles"))
        {
            _managePremiseUserRoles = await _premiseRolesHelper.GetKeyList();
        }

        if (_managePremiseUserRoles.Count == 0)
        {
            PremiseNodeEditorViewModel.AddingAllowed = false;
        }

        _timeZoneId = await GetDefaultTimeZone();
    }

    public List<PremiseSnapshotLink> GetAddedPremiseLinks()
    {
        var premiseLinks = new List<PremiseSnapshotLink>();
        // Null relations are skipped. So are relations whose source and target Ids match a
        // baseline link. For example, with baseline A->B and editor relations A->B and A->C, only
        // A->C is returned. Endpoints are looked up in Premises, so a relation to a node not yet
        // merged by UpdatePremisesFromNodeEditor yields a null end.
        foreach (var nodeRelation in PremiseNodeEditorViewModel.NodeRelations)
        {
            if (nodeRelation == null) continue;
            if (ExistingPremiseLinks.Exists(x => x.SourcePremise.Id == nodeRelation.Source?.Id && x.TargetPremise.Id == nodeRelation.Target?.Id)) continue;
            var source = Premises.Find(x => x.Id == nodeRelation.Source?.Id);
            var target = Premises.Find(x => x.Id == nodeRelation.Target?.Id);
            premiseLinks.Add(new PremiseSnapshotLink
            {
                SourcePremise = source,
                TargetPremise = target
            });
        }

        return premiseLinks;
    }

    public List<PremiseSnapshot> GetAddedPremises()
    {
        // Added means the Id is absent from the baseline; new editor nodes appear here only after
        // UpdatePremisesFromNodeEditor has added them to Premises.
        return Premises.Where(x => !ExistingPremises.Select(y => y.Id).Contains(x.Id)).ToList();
    }

    public List<PremiseSnapshot> GetEditedPremises()
    {
        var premises = new List<PremiseSnapshot>();
        foreach (var existingPremise in ExistingPremises)
        {
            // Baseline premises no longer in Premises are skipped here; GetRemovedPremises reports
            // them.
            var premise = Premises.Find(x => x.Id == existingPremise.Id);
            if (premise == null) continue;
            // Unchanged premises are those equal to their baseline copy under PremiseSnapshot.Equals.
            if (premise.Equals(existingPremise)) continue;
            premises.Add(premise);
        }

        return premises;
    }

    public List<IDataEntity> GetManagePremisesRoles()
    {
        return _managePremiseUserRoles;
    }

    public List<PremiseSnapshot> GetPremises()
    {
        // Converts the editor's current nodes on each call rather than reading Premises.
        return PremiseNodeEditorViewModel.Nodes.ToPremises();
    }

    public string GetTimeZoneIdForNewPremises()
    {
        return _timeZoneId;
    }

    public List<PremiseSnapshotLink> GetPremiseLinks()
    {
        // Each endpoint is resolved against a fresh GetPremises result; an endpoint is null when
        // the relation side is null or no node has that Id.
        return PremiseNodeEditorViewModel.NodeRelations.Select(x => new PremiseSnapshotLink
        {
            SourcePremise = GetPremises().Find(y => y.Id == x.Source?.Id),
            TargetPremise = GetPremises().Find(y => y.Id == x.Target?.Id)
        }).ToList();
    }

    public List<PremiseSnapshotLink> GetRemovedPremiseLinks()
    {
        // A baseline link counts as removed when no relation with two non-null ends has the same
        // source and target Ids.
        return ExistingPremiseLinks.Where(x => !PremiseNodeEditorViewModel.NodeRelations.Any(y =>
                y.Source != null &&
                y.Target != null &&
                x.SourcePremise.Id == y.Source.Id &&
                x.TargetPremise.Id == y.Target.Id))
            .ToList();
    }

    public List<PremiseSnapshot> GetRemovedPremises()
    {
        // Compares against editor nodes directly, so the result does not depend on
        // UpdatePremisesFromNodeEditor having run.
        return ExistingPremises.Where(x => !PremiseNodeEditorViewModel.Nodes.Select(y => y.Id).Contains(x.Id)).ToList();
    }

    public void UpdatePremisesFromNodeEditor()
    {
        // Starts with every known Id; each Id matched by a node is struck off, and whatever
        // remains is removed below. Example: Premises {A,B,C} and nodes {A,C,D}: A and C are
        // updated if they differ, D is added, and B is removed.
        var premisesIds = Premises.Select(x => x.Id).ToList();
        foreach (var nodePremise in PremiseNodeEditorViewModel.Nodes.ToPremises())
        {
            // SingleOrDefault throws if Premises holds two entries with the same Id.
            var premise = Premises.SingleOrDefault(y => y.Id == nodePremise.Id);
            if (premise != null)
            {
                premisesIds.Remove(premise.Id);
                if (!premise.Equals(nodePremise))
                {
                    // Updates the existing object in place, so references already held to it see
                    // the change.
                    premise.MapPremiseNodeProperties(nodePremise);
                }
            }
            else
            {
                // New premises leave the draft state and get the default time zone.
                nodePremise.IsDraft = false;
                nodePremise.TimeZoneId = GetTimeZoneIdForNewPremises();
                Premises.Add(nodePremise);
            }
        }

        foreach (var removedExistingPremiseId in premisesIds)
        {
            Premises.Remove(Premises.Single(y => y.Id == removedExistingPremiseId));
        }
    }

    public void RefreshAvailableTypes(List<PremiseType> premiseTypes)
    {
        PremiseTypes = premiseTypes;
        PremiseNodeEditorViewModel.RefreshAvailableTypes(premiseTypes.ToNodeTypeViewModelList());
    }

    public void Dispose()
    {
        PremiseNodeEditorViewModel.OnEditNode -= OnEditNode;
        PremiseNodeEditorViewModel.OnAddMultiplePremisesToNode -= OnAddMultiplePremisesToNode;
        PremiseNodeEditorViewModel.NodeLocationChanged -= PremiseNodeEditorViewModelOnNodeLocationChanged;
        // Detached first so no handler runs on the editor while it is being disposed.
        _premiseNodeEditorViewModel.Dispose();
        GC.SuppressFinalize(this);
    }

    private void PremiseNodeEditorViewModelOnNodeLocationChanged(object? sender, Point e)
    {
        // Moving a node counts as a change to the page.
        PageState = IxneZoControlPageState.Updated;
    }

    private async void OnAddMultiplePremisesToNode(object? sender, NodeViewModel e)
    {
        await AddMultiplePremises(e.Id);
        // Set even when the dialog was cancelled, because this line runs whatever
        // AddMultiplePremises did.
        PageState = IxneZoControlPageState.Updated;
    }

    private async void OnEditNode(object? sender, NodeViewModel e)
    {
        // The node's current title and type preselect the dialog; Single below throws if the type
        // is not among AvailableTypes.
        var backNodeTitle = e.Title;
        var backNodeTypeId = e.CurrentType.Id;
        var editPremiseDialog = new EditPremiseDialog();
        var premiseTypes = PremiseNodeEditorViewModel.AvailableTypes
            .Select(x => new PremiseTypeViewModel(x.Id, x.Title, x.IconSvgPath))
            .ToList();
        var editPremiseDialogViewModel = new EditPremiseDialogViewModel(DialogHostIdentifier, backNodeTitle,
            premiseTypes.Single(x => x.Id == backNodeTypeId), premiseTypes,
            !e.IsDraft);
        editPremiseDialog.DataContext = editPremiseDialogViewModel;
        var result = await DialogHost.Show(editPremiseDialog, DialogHostIdentifier);
        // A non-bool result leaves the node untouched.
        if (result is bool b)
        {
            // Only a confirmed dialog with both a name and a type applies changes and clears the
            // draft flag.
            if (b && editPremiseDialogViewModel != null && editPremiseDialogViewModel.PremiseName != null && editPremiseDialogViewModel.SelectedPremiseType != null)
            {
                e.IsDraft = false;
                e.Title = editPremiseDialogViewModel.PremiseName;
                e.CurrentType = PremiseNodeEditorViewModel.AvailableTypes.Single(x => x.Id == editPremiseDialogViewModel.SelectedPremiseType.Id);
                PageState = IxneZoControlPageState.Updated;
            }
            else if (!b && e.IsDraft)
            {
                // Cancelling on a draft node deletes it, so a node that was never confirmed does
                // not stay in the graph; cancelling on a non-draft node keeps its old values.
                PremiseNodeEditorViewModel.Nodes.Remove(PremiseNodeEditorViewModel.Nodes.Single(x => x.Id == e.Id));
            }
        }
    }


    [RelayCommand]
    private void AddPremises()
    {
        // Switches the editor to creating a node on click rather than adding one directly.
        PremiseNodeEditorViewModel.IsCreateOnClickEnabled = true;
    }

    [RelayCommand]
    private async Task AddMultiplePremises(Guid? preselectedPremise)
    {
        var addMultiplePremises = new AddMultiplePremisesDialog()
        {
            Width = 450
        };
        // Only editable nodes are offered as parents.
        var addMultiplePremisesDialogViewModel = new AddMultiplePremisesDialogViewModel(DialogHostIdentifier, PremiseNodeEditorViewModel
                .Nodes.Where(x => x.IsEditable)
                .Select(x => new PremiseViewModel(x.Id, x.Title, x.CurrentType.IconSvgPath)).ToList(),
            PremiseTypes.Select(x => new PremiseTypeViewModel(x.Id, x.Name, x.Icon.PremiseIconToFullSvgPath())).ToList());
        if (preselectedPremise.HasValue)
        {
            // Single throws if the preselected node is not among the editable parents.
            addMultiplePremisesDialogViewModel.SelectedParent =
                addMultiplePremisesDialogViewModel.Parents.Single(x => x.Id == preselectedPremise.Value);
        }

        addMultiplePremises.DataContext = addMultiplePremisesDialogViewModel;
        var result = await DialogHost.Show(addMultiplePremises, DialogHostIdentifier);
        // Any result other than true, including cancel, ends here without changes.
        if (result is not bool b || !b) return;

        if (addMultiplePremisesDialogViewModel.Amount is not null && addMultiplePremisesDialogViewModel.NamePrefix is not null && addMultiplePremisesDialogViewModel.SelectedPremiseType is not null)
        {
            // Runs only when amount, prefix and type are all set; the parent stays optional.
            GeneratePremises(addMultiplePremisesDialogViewModel.Amount.Value, addMultiplePremisesDialogViewModel.NamePrefix, addMultiplePremisesDialogViewModel.SelectedPremiseType.Id, addMultiplePremisesDialogViewModel.SelectedParent?.Id);
            PageState = IxneZoControlPageState.Updated;
        }
    }

    private void GeneratePremises(int amount, string prefix, Guid premiseTypeId, Guid? parentPremiseId = null)
    {
        // Cleared first so that afterwards exactly the generated nodes are selected.
        PremiseNodeEditorViewModel.SelectedNodes.Clear();
        // Default anchor without a parent; with one, nodes are placed relative to the parent's
        // location.
        var premiseLocation = new Point(128, 96);
        if (parentPremiseId != null)
        {
            premiseLocation =
                PremiseNodeEditorViewModel.Nodes.Single(x => x.Id == parentPremiseId.Value)
                    .Location;
        }

        // Nodes go 200 to the right of the anchor and i*96 below it. Example: amount 3, prefix
        // "Room", parent at (100,50) gives Room1 (300,146), Room2 (300,242), Room3 (300,338), each
        // linked from the parent. Amount 0 or less creates nothing.
        for (var i = 1; i <= amount; i++)
        {
            var node = new NodeViewModel
            {
                Title = $"{prefix}{i}",
                Location = new Point(premiseLocation.X + 200, premiseLocation.Y + (i * 96)),
                CurrentType = PremiseNodeEditorViewModel.AvailableTypes.Single(x => x.Id == premiseTypeId)
            };
            PremiseNodeEditorViewModel.Nodes.Add(node);
            PremiseNodeEditorViewModel.SelectedNodes.Add(node);

            // Without a parent the nodes are added unlinked.
            if (parentPremiseId == null) continue;
            var parentPremise =
                PremiseNodeEditorViewModel.Nodes.Single(x => x.Id == parentPremiseId.Value);
            PremiseNodeEditorViewModel.NodeRelations.Add(new NodeRelationViewModel()
            {
                Source = parentPremise,
                Target = node
            });
        }
    }

    private async Task<string> GetDefaultTimeZone()
    {
        try
        {
            // Only IxneZoNotFoundException falls back to "UTC"; other exceptions reach the caller.
            var timezoneResult = await _timeZonesProvider.GetDefaultTimeZoneAsync();
            return timezoneResult.TimeZoneId;
        }
        catch (IxneZoNotFoundException)
        {
            // no-op
        }

        return "UTC";
    }

    #region Generated

    /// <summary>
    /// The toolkit generates the public Description property that the constructor and Initialize
    /// assign.
    /// </summary>
    [ObservableProperty]
    private string _description;

    #endregion
}
