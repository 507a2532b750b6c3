/*
 * Backs a premises filter dialog by loading premises into a node viewer and tracking which premise
 * IDs are selected. Refresh sets both ID lists and fills the viewer. Selection changes rebuild the
 * current ID list and the title's count. Cancel restores the IDs given to the last Refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Presentation.NodeEditor;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Common.Windows;

public partial class PremisesFilterViewModel : ObservableValidatorBase
{
    private readonly IPremiseQueries _premiseQueries;

    public PremisesFilterViewModel(IPremiseQueries premiseQueries)
    {
        _premiseQueries = premiseQueries;
    }


    [ObservableProperty] private string _subTitle;
    [ObservableProperty] private string _cancelButtonText = CommonStrings.Cancel;
    [ObservableProperty] private string _confirmButtonText = CommonStrings.Confirm;

    private List<Guid> _currentlySelectedPremiseIds = [];

    public List<Guid> CurrentlySelectedPremiseIds
    {
        get => _currentlySelectedPremiseIds;
        set => _currentlySelectedPremiseIds = value;
    }

    private List<Guid> _initiallySelectedPremiseIds = [];

    public List<Guid> InitiallySelectedPremiseIds
    {
        get => _initiallySelectedPremiseIds;
        set => _initiallySelectedPremiseIds = value;
    }

    private NodeViewerViewModel _nodeViewerViewModel = new();

    public NodeViewerViewModel NodeViewerViewModel
    {
        get => _nodeViewerViewModel;
        set => _nodeViewerViewModel = value;
    }

    private string _title = CommonStrings.FilterPremises;

    public string Title
    {
        get => _title;
        set => _title = value;
    }

    /// <summary>
    /// The viewer is built from the fetched premises as nodes and links, with the passed IDs marked
    /// as selected.
    /// </summary>
    public async Task Refresh(List<Guid> preselectedNodes)
    {
        CurrentlySelectedPremiseIds = preselectedNodes;
        InitiallySelectedPremiseIds = preselectedNodes;
        var premises = await _premiseQueries.GetPremisesPageAsync(new PaginationQueryParameters());
        await this.NodeViewerViewModel.InitializeAsync(NodeEditorMappers.ToNodeViewModelList(premises), PremiseMappers.ToNodeLinkList(premises), preselectedNodes: preselectedNodes);
        Title = GetTitle();
    }

    [RelayCommand]
    private void Cancel()
    {
        // If Refresh never ran, this restores the empty initial list.
        CurrentlySelectedPremiseIds = InitiallySelectedPremiseIds;
    }

    private string GetTitle()
    {
        // With no selection the title is the bare filter text; with three IDs it is that text
        // followed by " (3)".
        if (CurrentlySelectedPremiseIds.Count <= 0)
            return CommonStrings.FilterPremises;

        return $"{CommonStrings.FilterPremises} ({CurrentlySelectedPremiseIds.Count})";
    }

    [RelayCommand]
    private void NodeSelectionChanged(NodeSelectionChanges changes)
    {
        // Starts from the viewer's selection, then applies the change set: selection {A, B}, added
        // {C} and removed {B} gives {A, C}. Null changes leave the viewer's selection as is.
        var ids = NodeViewerViewModel.GetSelectedNodes().Select(x => x.Id).ToList();

        if (changes != null)
        {
            ids.AddRange(changes.AddedItems.Select(x => x.Id));
            ids.RemoveAll(x => changes.RemovedItems.Select(y => y.Id).Contains(x));
        }

        // Distinct drops IDs that were both already selected and reported as added.
        CurrentlySelectedPremiseIds = ids.Distinct().ToList();
        Title = GetTitle();
    }
}
