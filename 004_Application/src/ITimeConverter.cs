/// <summary>
/// Converts between DateTime and TimeOnly (nullable DateTime on the DateTime side) and shifts a
/// DateTime by an offset.
/// </summary>
public interface ITimeConverter
{
    DateTime AddTimeOffset(DateTime dateTime, TimeSpan offset);
    DateTime? ToDateTime(TimeOnly time);
    TimeOnly ToTimeOnly(DateTime? dateTime);
}
