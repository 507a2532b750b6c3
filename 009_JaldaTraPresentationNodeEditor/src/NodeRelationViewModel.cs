/*
 * Holds a change-notifying link between two nodes, plus a flag for whether the link is active.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaldaTra.Presentation.NodeEditor;

public partial class NodeRelationViewModel : ObservableObject
{
    [ObservableProperty]
    private bool _isActive;

    [ObservableProperty]
    private NodeViewModel? _source;

    [ObservableProperty]
    private NodeViewModel? _target;

    /// <summary>
    /// A missing end adds nothing, so a null Target gives "Connection_A_".
    /// </summary>
    public string AutomationId => "Connection_" + Source?.Title + "_" + Target?.Title;
}
