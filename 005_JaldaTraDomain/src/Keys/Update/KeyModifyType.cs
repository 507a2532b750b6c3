/*
 * Picks whether ModifyKeyRoles adds or removes the given roles. Add is 0, the default.
 */
namespace JaldaTra.Domain.Keys.Update;

public enum KeyModifyType
{
    Add,
    Remove
}
