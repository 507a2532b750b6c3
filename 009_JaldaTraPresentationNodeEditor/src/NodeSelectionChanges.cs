/*
 * Carries the nodes that entered and left a selection in one change, as two plain settable
 * sequences.
 */
namespace JaldaTra.Presentation.NodeEditor;

public class NodeSelectionChanges
{
    /// <summary>
    /// Both start empty, so a fresh instance enumerates without null checks.
    /// </summary>
    private IEnumerable<NodeViewModel> _addedItems = Array.Empty<NodeViewModel>();
    private IEnumerable<NodeViewModel> _removedItems = Array.Empty<NodeViewModel>();

    public IEnumerable<NodeViewModel> AddedItems
    {
        get
        {
            return _addedItems;
        }
        set
        {
            _addedItems = value;
        }
    }

    public IEnumerable<NodeViewModel> RemovedItems
    {
        get
        {
            return _removedItems;
        }
        set
        {
            _removedItems = value;
        }
    }
}
