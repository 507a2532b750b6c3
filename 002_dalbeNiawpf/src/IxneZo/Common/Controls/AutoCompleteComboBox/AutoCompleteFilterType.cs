/*
 * Two filter modes, FilterAny (0, the default value) and FilterStartsWith (1).
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.AutoCompleteComboBox;

public enum AutoCompleteFilterType
{
    FilterAny = 0,
    FilterStartsWith = 1
}
