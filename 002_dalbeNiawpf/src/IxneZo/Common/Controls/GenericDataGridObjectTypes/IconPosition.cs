namespace dalbeNia.wpf.IxneZo.Common.Controls.GenericDataGridObjectTypes;

/// <summary>
/// Specifies the position of an icon relative to the primary content.
/// </summary>
public enum IconPosition
{
    /// <summary>
    /// Leading is the implicit zero, so it is the default position.
    /// </summary>
    Leading,
    Trailing
}
