namespace dalbeNia.wpf.Controls.Wizard;

/// <summary>
/// Defines the possible states of a IxneZo control page.
/// </summary>
public enum IxneZoControlPageState
{
    Initializing,
    New,
    Existing,
    Updated,
    /// <summary>
    /// NewAndUpdated is its own value, not a flag combination of New and Updated.
    /// </summary>
    NewAndUpdated,
    Loading,
    Undefined,
    Deleted,
    Create,
    Edit,
    SingleEdit,
    MultiEdit,
    Modified,
    Unchanged
}
