/*
 * Sealed type with no data; only its type can tell a receiver anything.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenAccessPointsGroupsManagerMessage();
