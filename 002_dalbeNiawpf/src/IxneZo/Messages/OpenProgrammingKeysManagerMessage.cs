/*
 * Empty sealed type; only its type carries meaning.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenProgrammingKeysManagerMessage();
