/*
 * Holds the chosen lock devices and programming action as one value, set by the constructor,
 * replaceable through `with`, and unpacked by Deconstruct.
 */
using System.Collections.Generic;
using JaldaTra.Shared.Locks;

public record ProgramLocksRouteParameters
{
    /// <summary>
    /// Record equality compares this list by reference, so two instances whose different lists hold
    /// equal contents are unequal.
    /// </summary>
    private readonly IReadOnlyList<ProgramLocksDevice> selectedDevices;
    private readonly ProgrammingAction selectedAction;

    public ProgramLocksRouteParameters(IReadOnlyList<ProgramLocksDevice> selectedDevices, ProgrammingAction selectedAction)
    {
        // The caller's list is kept as given, not copied.
        this.selectedDevices = selectedDevices;
        this.selectedAction = selectedAction;
    }

    
    public IReadOnlyList<ProgramLocksDevice> SelectedDevices
    {
        get { return selectedDevices; }
        init { selectedDevices = value; }
    }
    
    public ProgrammingAction SelectedAction
    {
        get { return selectedAction; }
        init { selectedAction = value; }
    }

    public void Deconstruct(out IReadOnlyList<ProgramLocksDevice> selectedDevices, out ProgrammingAction selectedAction)
    {
        selectedDevices = SelectedDevices;
        selectedAction = SelectedAction;
    }
}
