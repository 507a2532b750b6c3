/*
 * Empty type with no members, so a receiver can learn nothing from it beyond its type.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

class DisableToolbarControls();
