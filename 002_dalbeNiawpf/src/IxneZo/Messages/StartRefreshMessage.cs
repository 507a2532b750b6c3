/*
 * Message type with no data, so only the type itself carries meaning.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class StartRefreshMessage
{
    public StartRefreshMessage()
    { }
}
