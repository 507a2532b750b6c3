/*
 * Carries a single Guid, and Id returns it exactly as it was passed to the constructor.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenTabMessage(Guid id)
{
    public Guid Id => id;
}
