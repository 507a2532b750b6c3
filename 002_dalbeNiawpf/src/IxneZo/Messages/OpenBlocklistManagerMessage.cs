/*
 * Empty sealed type; a receiver can act only on its type.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenBlocklistManagerMessage();
