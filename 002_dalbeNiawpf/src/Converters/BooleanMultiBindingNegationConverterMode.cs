/*
 * Chooses between requiring all inputs or any input to be false; AllFalse is zero.
 */
namespace dalbeNia.wpf.Converters;

public enum BooleanMultiBindingNegationConverterMode
{
    AllFalse = 0,
    AnyFalse = 1
}
