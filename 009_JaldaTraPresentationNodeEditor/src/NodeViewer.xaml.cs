/*
 * View model for the node viewer that returns its selected nodes as a new list and adds a
 * two-argument initializer forwarding to the base four-argument overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace JaldaTra.Presentation.NodeEditor;

public class NodeViewerViewModel : NodeViewerBaseViewModel
{
    /// <summary>
    /// Récupère uniquement les nœuds sélectionnés
    /// </summary>
    public List<NodeViewModel> GetSelectedNodes()
    {
        return SelectedNodes.ToList();
    }

    public async Task InitializeAsync(List<NodeViewModel> nodes, List<NodeLink> links)
    {
        // The last two arguments are always passed as null here.
        await InitializeAsync(nodes, links, null, null);
    }

}
