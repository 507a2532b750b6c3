/*
 * Data-free sealed type whose type alone is the signal.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenUserRolesManagerMessage();
