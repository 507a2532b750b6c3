/*
 * Editor layer over a node viewer that adds, deletes, links and unlinks nodes. It keeps two
 * records of each connection in step: a NodeRelationViewModel in NodeRelations and a NodeLink in
 * the source node's Links list. Commands are gated by the current selection and by IsEditable on
 * the nodes involved. Editing a node and adding several premises to it are handed to the host
 * through events. A CollectionChanged hook on Nodes hooks location tracking onto added nodes and
 * disconnects removed nodes, however they were removed.
 */
using System.Collections.Specialized;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Presentation;

namespace JaldaTra.Presentation.NodeEditor;

public partial class NodeEditorViewModel : NodeViewerBaseViewModel
{
    [ObservableProperty]
    private NodeViewModel? _selectedNode;

    [ObservableProperty]
    private bool _addingAllowed = true;
    /// <summary>
    /// Create-on-click is one-shot: Add clears this flag after placing a single node, and the
    /// setter raises change notification even when the value is unchanged.
    /// </summary>
    private bool _isCreateOnClickEnabled = false;
    public bool IsCreateOnClickEnabled
    {
        get => _isCreateOnClickEnabled;
        set
        {
            _isCreateOnClickEnabled = value;
            OnPropertyChanged(nameof(IsCreateOnClickEnabled));
        }
    }

    public event EventHandler<NodeViewModel>? OnEditNode;
    public event EventHandler<NodeViewModel>? OnAddMultiplePremisesToNode;

    public NodeRelationViewModel PendingRelation { get; } = new();

    public NodeEditorViewModel()
    {
        Nodes.CollectionChanged += OnCollectionChanged;
    }

    public void DisconnectState(NodeViewModel state)
    {
        // ToList takes a snapshot first, because removing from NodeRelations while enumerating it
        // would throw; relations with a non-editable end, including the node itself, are left in
        // place.
        NodeRelations
            .Where(t => t.Source == state || t.Target == state)
            .ToList()
            .ForEach(t => {
                NodeViewModel? source = t.Source;
                if (source != null && !source.IsEditable)
                {
                    // This return only skips the current relation inside the ForEach lambda; the
                    // remaining relations are still processed.
                    return;
                }

                NodeViewModel? target = t.Target;
                if (target != null && !target.IsEditable)
                {
                    return;
                }

                NodeRelations.Remove(t);
                // Removes every link from the source to this target, so a duplicated link
                // disappears as well.
                t.Source?.Links.RemoveAll(x => t.Target != null && x.TargetId == t.Target.Id);
            });
    }

    [RelayCommand]
    private void DeleteRelation(NodeRelationViewModel relation)
    {
        // Unlike DisconnectState, a relation with a null end is never removed here.
        if (relation == null)
        {
            return;
        }

        NodeViewModel? source = relation.Source;
        if (source == null || !source.IsEditable)
        {
            return;
        }

        NodeViewModel? target = relation.Target;
        if (target == null || !target.IsEditable)
        {
            return;
        }

        NodeRelations.Remove(relation);
        source.Links.RemoveAll(x => x.TargetId == target.Id);
    }

    private bool CanDisconnectSelection()
    {
        // Enabled only for exactly one selected node, so the All check below tests that single
        // node.
        if (SelectedNodes.Count != 1 || NodeRelations.Count <= 0)
        {
            return false;
        }

        return SelectedNodes.All(x => x.IsEditable);
    }

    [RelayCommand(CanExecute = nameof(CanDisconnectSelection))]
    private void DisconnectSelection()
    {
        SelectedNodes.ToList().ForEach(DisconnectState);
    }

    private bool CanDeleteSelection()
    {
        if (SelectedNodes.Count <= 0)
        {
            return false;
        }

        // Only the first selected node is checked; DeleteSelection still filters out any
        // non-editable nodes.
        return SelectedNodes[0].IsEditable;
    }

    [RelayCommand]
    private void Add(Point point)
    {
        // Requires AvailableTypes to have at least one entry; the new node takes the first type.
        Nodes.Add(new NodeViewModel
        {
            Title = "New",
            Location = point,
            CurrentType = AvailableTypes[0],
            IsDraft = true
        });
        IsCreateOnClickEnabled = false;
    }

    private bool CanAddMultiplePremisesWithParent()
    {
        return SelectedNodes.Count == 1 && SelectedNodes[0].IsEditable;
    }

    [RelayCommand(CanExecute = nameof(CanAddMultiplePremisesWithParent))]
    private void AddMultiplePremisesWithParent()
    {
        if (!SelectedNodes.Any())
        {
            return;
        }

        OnAddMultiplePremisesToNode?.Invoke(this, SelectedNodes[0]);
    }

    [RelayCommand(CanExecute = nameof(CanDeleteSelection))]
    private async Task DeleteSelection()
    {
        List<NodeViewModel> deletableNodes = SelectedNodes.Where(x => x.IsEditable)
            .ToList();
        // Matches by Id at either end; deleting A removes both A→B and C→A, along with their Links
        // entries on A and C.
        List<NodeRelationViewModel> targetRelations = NodeRelations.Where(nodeRelation => nodeRelation.Source != null && nodeRelation.Target != null
            && (deletableNodes.Select(node => node.Id).Contains(nodeRelation.Target.Id)
            || deletableNodes.Select(node => node.Id)
                .Contains(nodeRelation.Source.Id)))
            .ToList();
        // Relations are cleared before the nodes, so the DisconnectState run triggered by each
        // Nodes.Remove finds nothing left for these nodes.
        foreach (NodeRelationViewModel nodeRelation in targetRelations)
        {
            _ = NodeRelations.Remove(nodeRelation);
            nodeRelation.Source?.Links.RemoveAll(x => nodeRelation.Target != null && x.TargetId == nodeRelation.Target.Id);
        }

        foreach (NodeViewModel deletableNode in deletableNodes)
        {
            // we must allow visualization to run its course which is the time the methods below takes
            _ = Nodes.Remove(deletableNode);
            // Each node adds a 10 ms wait, so deleting five nodes takes at least 50 ms.
            await Task.Delay(10);
        }
    }

    private bool CanCreateRelation((object source, object target) obj)
    {
        if (obj.source is not NodeViewModel source)
        {
            return false;
        }

        if (obj.target is not NodeViewModel target)
        {
            return false;
        }

        if (target == source)
        {
            return false;
        }

        // A pair may hold only one relation in total: if A→B exists, both A→B and B→A are refused.
        if (NodeRelations.Any(x => x.Source == target && x.Target == source) || NodeRelations.Any(x => x.Source == source && x.Target == target))
        {
            return false;
        }

        if (source.IsEditable == false)
        {
            return false;
        }

        return target.IsEditable;
    }

    [RelayCommand(CanExecute = nameof(CanCreateRelation))]
    private void CreateRelation((object source, object target) obj)
    {
        // The casts rely on CanCreateRelation having confirmed that both values are NodeViewModel
        // instances.
        object source = obj.source;
        object target = obj.target;

        ((NodeViewModel)source).Links.Add(new NodeLink(((NodeViewModel)source).Id, ((NodeViewModel)target).Id));

        // The visual relation is added alongside the NodeLink above, so the two records agree.
        NodeRelations.Add(new NodeRelationViewModel
        {
            Source = (NodeViewModel)source,
            Target = (NodeViewModel)target
        });
    }

    private bool CanEditSelection()
    {
        if (SelectedNodes.Count == 1)
        {
            return SelectedNodes[0].IsEditable;
        }

        return false;
    }

    [RelayCommand(CanExecute = nameof(CanEditSelection))]
    private void EditSelection()
    {
        // Relies on CanEditSelection having ensured that exactly one node is selected.
        OnEditNode?.Invoke(this, SelectedNodes[0]);
    }

    private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {

        if (e.Action is NotifyCollectionChangedAction.Add)
        {
            // Nodes added after initialization (Add, or the host adding to Nodes) get the location
            // handler too, so moving them raises NodeLocationChanged.
            foreach (NodeViewModel addedNode in e.NewItems!)
            {
                addedNode.LocationChanged += NodeViewModelOnLocationChanged;
            }
        }

        // Only Add and Remove are handled; Replace, Move and Reset pass through without attaching
        // handlers or disconnecting nodes.
        if (e.Action is NotifyCollectionChangedAction.Remove)
        {
            foreach (NodeViewModel removedNode in e.OldItems!)
            {
                // Strips the removed node's editable relations and links, whether the node was
                // removed by DeleteSelection or by the host.
                DisconnectState(removedNode);
            }
        }
    }
}
