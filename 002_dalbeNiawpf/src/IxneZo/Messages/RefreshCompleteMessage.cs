/*
 * Empty type with no data; its type alone carries its meaning.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class RefreshCompleteMessage();
