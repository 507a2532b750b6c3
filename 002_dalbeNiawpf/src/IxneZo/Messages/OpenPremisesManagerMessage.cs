/*
 * Carries one flag, CreateNew, which stays fixed after construction because the captured parameter
 * is never reassigned.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenPremisesManagerMessage(bool createNew)
{
    public bool CreateNew => createNew;
}
