/// <summary>
/// Ascending is 0, so an unset SortOrder field reads as Ascending.
/// </summary>
public enum SortOrder
{
    Ascending = 0,
    Descending = 1,
}
