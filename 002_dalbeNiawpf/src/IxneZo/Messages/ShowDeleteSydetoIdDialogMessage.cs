/*
 * Data-free sealed type; only its type carries meaning.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class ShowDeleteSydetoIdDialogMessage();
