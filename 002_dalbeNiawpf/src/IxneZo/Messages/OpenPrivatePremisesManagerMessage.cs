/*
 * Sealed type with no members, so it carries no data.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenPrivatePremisesManagerMessage();
