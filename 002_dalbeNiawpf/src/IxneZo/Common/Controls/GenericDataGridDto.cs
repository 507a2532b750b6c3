/*
 * Carries one page of grid rows together with the first and last displayed positions and the total
 * item count.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls;

public class GenericDataGridDto(
    IEnumerable<object> dataItems,
    int firstItemToDisplay,
    int lastItemToDisplay,
    int totalItemsCount)
{
    public IEnumerable<object> DataItems { get; set; } = dataItems;
    public int FirstItemToDisplay { get; set; } = firstItemToDisplay;
    public int LastItemToDisplay { get; set; } = lastItemToDisplay;
    public int TotalItemsCount { get; set; } = totalItemsCount;
}
