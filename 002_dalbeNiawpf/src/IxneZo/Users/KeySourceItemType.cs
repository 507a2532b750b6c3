/*
 * Key source item kinds, including separator and header entries.
 */
namespace dalbeNia.wpf.IxneZo.Users;

public enum KeySourceItemType
{
    PrivatePremise,
    UserRole,
    SharedRole,
    Separator,
    Header
}
