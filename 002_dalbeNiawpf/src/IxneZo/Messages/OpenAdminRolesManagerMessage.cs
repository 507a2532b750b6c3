/*
 * Sealed type with no members, so it carries meaning by its type only.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenAdminRolesManagerMessage();
