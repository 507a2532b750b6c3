/// <summary>
/// Optional from and to dates that are fixed at construction, plus search text that can still be
/// changed afterward.
/// </summary>
public class DateRangeFilter(
    DateTime? fromDate,
    DateTime? toDate,
    string searchText)
{
    public DateTime? FromDate { get; } = fromDate;
    public DateTime? ToDate { get; } = toDate;
    public string SearchText { get; set; } = searchText;
}
