/*
 * Names a role and a key by Guid; Remove is false unless a third argument of true is passed.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class SelectedPhoneKeySourceItemsChangedMessage(Guid roleId, Guid keyId, bool remove = false)
{
    public Guid RoleId => roleId;
    public bool Remove => remove;
    public Guid KeyId => keyId;
}
