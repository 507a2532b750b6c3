/*
 * Data-free sealed type whose type alone carries its meaning.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal sealed class OpenAccessPointsManagerMessage();
