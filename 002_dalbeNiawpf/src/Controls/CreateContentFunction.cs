/*
 * Declares a sealed class with no members, so its instances carry no state.
 */
namespace dalbeNia.wpf.Controls;

public sealed class CreateContentFunction
{
}
