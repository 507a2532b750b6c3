using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;

namespace JaldaTra.Presentation.NodeEditor;

/// <summary> Base view-model for a node viewer </summary>
public abstract partial class NodeViewerBaseViewModel : ObservableValidator, IDisposable
{
    public event EventHandler<Point>? NodeLocationChanged;
    
    private readonly object _refreshLock = new();
    
    [ObservableProperty]
    private ObservableCollection<NodeViewModel> _nodes = [];

    [ObservableProperty]
    private ObservableCollection<NodeRelationViewModel> _nodeRelations = [];

    [ObservableProperty]
    private ObservableCollection<NodeViewModel> _selectedNodes = [];

    [ObservableProperty]
    private ObservableCollection<NodeTypeViewModel>? _availableTypes;

    protected NodeViewerBaseViewModel()
    {
        // The synchronization applies only to the collection instances created here; collections
        // assigned later through the properties are not registered.
        BindingOperations.EnableCollectionSynchronization(Nodes, _refreshLock);
        BindingOperations.EnableCollectionSynchronization(NodeRelations, _refreshLock);
    }

    /// <summary> Async version of <see cref="Initialize"/> </summary>
    /// <remarks> This method doesn't freeze the UI thread, but does not do the work through Task.Run either (so the work is capped at 100%CPU) </remarks>
    public async Task InitializeAsync(List<NodeViewModel> allNodes, List<NodeLink> links, List<NodeTypeViewModel>? availableTypes = null, List<Guid>? preselectedNodes = null)
    {
        Nodes.Clear();
        NodeRelations.Clear();
        var currentNode = 1;
        foreach (var node in allNodes)
        {
            Nodes.Add(node);
            // The counter starts at 1 and is pre-incremented, so the first pause comes after 99
            // nodes and then one comes after every further 100.
            if (++currentNode % 100 == 0)
                await Task.Delay(100); //give the UI thread space to do other stuff
        }
        currentNode = 1;
        foreach (var link in links)
        {
            // Find returns null when no node has the link's Id, so Source or Target can be null.
            // With duplicate Ids the first match wins.
            NodeRelations.Add(new NodeRelationViewModel { Source = allNodes.Find(x => x.Id == link.SourceId), Target = allNodes.Find(x => x.Id == link.TargetId) });
            if (++currentNode % 100 == 0)
                await Task.Delay(100); //give the UI thread space to do other stuff
        }
        
        if (availableTypes?.Count > 0)
            RefreshAvailableTypes(availableTypes);
        // With no preselection the previous SelectedNodes stays as it was.
        if (preselectedNodes?.Count > 0)
            SelectedNodes = [..Nodes.Where(x => preselectedNodes.Contains(x.Id))];
        // Handlers are attached once every node is in Nodes (the editor attaches them on Add as
        // well; RegisterNodeEvents leaves one per node).
        RegisterNodeEvents();
    }
    
    [Obsolete("Use the async version instead")]
    public void Initialize(List<NodeViewModel> allNodes, List<NodeLink> links, List<NodeTypeViewModel>? availableTypes = null, List<Guid>? preselectedNodes = null)
    {
        //it is not necessary to disable multithreading access for these collections, because the nodes will be
        //loaded on their own collections and added when they are ready
        Nodes = new ObservableCollection<NodeViewModel>(allNodes);
        NodeRelations = new ObservableCollection<NodeRelationViewModel>(links.Select(x => new NodeRelationViewModel { Source = allNodes.Find(y => y.Id == x.SourceId), Target = allNodes.Find(y => y.Id == x.TargetId) }));
        if (availableTypes?.Count > 0)
            RefreshAvailableTypes(availableTypes);
        if (preselectedNodes?.Count > 0)
            SelectedNodes = new ObservableCollection<NodeViewModel>(Nodes.Where(x => preselectedNodes.Contains(x.Id)));
        RegisterNodeEvents();
    }

    /// <summary> Update available node types </summary>
    public void RefreshAvailableTypes(List<NodeTypeViewModel> availableTypes)
    {
        AvailableTypes = new ObservableCollection<NodeTypeViewModel>(availableTypes);
        // SingleOrDefault throws if two available types share an Id. A node whose type is not in
        // the list falls back to the first type. An empty list with any node present throws.
        Nodes.ToList().ForEach(x => x.CurrentType = availableTypes.SingleOrDefault(y => y.Id == x.CurrentType.Id) ?? availableTypes[0]);
    }

    public void Dispose()
    {
        // Only nodes still in Nodes get their handler removed.
        UnregisterNodeEvents();
    }

    private void RegisterNodeEvents()
    {
        // Nodes added to Nodes before this runs may already hold the handler (NodeEditorViewModel
        // attaches it on Add), so it is removed first and each node raises the event once.
        foreach (var node in Nodes)
        {
            node.LocationChanged -= NodeViewModelOnLocationChanged;
            node.LocationChanged += NodeViewModelOnLocationChanged;
        }
    }
    
    private void UnregisterNodeEvents()
    {
        foreach (var node in Nodes)
            node.LocationChanged -= NodeViewModelOnLocationChanged;
    }

    protected void NodeViewModelOnLocationChanged(object? sender, Point e)
    {
        NodeLocationChanged?.Invoke(sender, e);
    }
}
