namespace dalbeNia.wpf.IxneZo.Common.Controls.FlowDocumentControl;

/// <summary>
/// Represents the font weight options that can be applied to a text token in the FlowDocument control.
/// </summary>
internal enum FlowDocumentControlTokenFontWeight
{
    /// <summary>
    /// Normal is the implicit zero, so an unset token weight is not bold.
    /// </summary>
    Normal,
    Bold
}
