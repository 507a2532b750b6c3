/*
 * Data-free sealed type whose type is the whole signal.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenPrepareAccessPointsManagerMessage();
