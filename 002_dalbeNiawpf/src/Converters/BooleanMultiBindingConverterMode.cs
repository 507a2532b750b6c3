/*
 * Chooses between requiring all inputs or any input to be true; AllTrue is zero.
 */
namespace dalbeNia.wpf.Converters;

public enum BooleanMultiBindingConverterMode
{
    AllTrue = 0,
    AnyTrue = 1
}
