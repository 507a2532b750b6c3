/*
 * Distinguishes the available list (0) from the selected list (1).
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;

public enum LockListType
{
    AvailableList = 0,
    SelectedList = 1
}
