/*
 * Holds grid paging state as plain mutable values: first and last displayed item, total item count
 * and page size.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls;

public class GenericDataGridPageSettings
{
    /// <summary>
    /// A parameterless instance starts at items 1 to 50, page size 50, total zero.
    /// </summary>
    private int _firstItemToDisplay = 1;
    private int _lastItemToDisplay = 50;
    private int _totalItemsCount;
    private int _pageSize = 50;

    /// <summary>
    /// Stores all four values as given, without range or consistency checks.
    /// </summary>
    public GenericDataGridPageSettings(int firstItemToDisplay, int lastItemToDisplay, int totalItemsCount,
        int pageSize)
    {
        _firstItemToDisplay = firstItemToDisplay;
        _lastItemToDisplay = lastItemToDisplay;
        _totalItemsCount = totalItemsCount;
        _pageSize = pageSize;
    }

    public GenericDataGridPageSettings()
    {
    }

    public int FirstItemToDisplay
    {
        get => _firstItemToDisplay;
        set => _firstItemToDisplay = value;
    }

    public int LastItemToDisplay
    {
        get => _lastItemToDisplay;
        set => _lastItemToDisplay = value;
    }

    public int TotalItemsCount
    {
        get => _totalItemsCount;
        set => _totalItemsCount = value;
    }

    public int PageSize
    {
        get => _pageSize;
        set => _pageSize = value;
    }
}
