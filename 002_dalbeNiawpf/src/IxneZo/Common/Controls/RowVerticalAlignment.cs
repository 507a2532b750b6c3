/*
 * Row alignment values Top, Center and Bottom, numbered 0 to 2; Top is the default.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls;

public enum RowVerticalAlignment
{
    Top = 0,
    Center = 1,
    Bottom = 2
}
