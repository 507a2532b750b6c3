namespace JaldaTra.Domain.Common;

/// <summary>
/// Allow Access Time DTO, representing the available times ranges Mon-Sun.
/// </summary>
public sealed class AccessTime(TimeOnly startTime, TimeOnly endTime, bool mon, bool tue, bool wed, bool thu, bool fri, bool sat, bool sun)
    : IEquatable<AccessTime>
{
    /// <summary>
    /// A read only access to the start time.
    /// </summary>
    public TimeOnly StartTime { get; } = startTime;

    /// <summary>
    /// A read only access to the End time.
    /// </summary>
    public TimeOnly EndTime { get; } = endTime;

    /// <summary>
    /// A read only access to the Friday.
    /// </summary>
    public bool Fri { get; } = fri;

    /// <summary>
    /// A read only access to Monday
    /// </summary>
    public bool Mon { get; } = mon;

    /// <summary>
    /// A read only access to the Saturday.
    /// </summary>
    public bool Sat { get; } = sat;
    
    /// <summary>
    /// A read only access to the Sunday.
    /// </summary>
    public bool Sun { get; } = sun;
    
    /// <summary>
    /// A read only access to the Thursday.
    /// </summary>
    public bool Thu { get; } = thu;
    
    /// <summary>
    /// A read only access to the Tuesday.
    /// </summary>
    public bool Tue { get; } = tue;
    
    /// <summary>
    /// A read only access to the Wednesday.
    /// </summary>
    public bool Wed { get; } = wed;

    /// <summary>
    /// This method is for equality operations.
    /// </summary>
    public override int GetHashCode()
    {
        // Hashcode is used in equality tests
        return 
            Mon.GetHashCode() ^
            Tue.GetHashCode() ^
            Wed.GetHashCode() ^
            Thu.GetHashCode() ^
            Fri.GetHashCode() ^
            Sat.GetHashCode() ^
            Sun.GetHashCode() ^
            StartTime.GetHashCode() ^
            EndTime.GetHashCode();
    }

    /// <summary>
    /// This class is sealed, so a subclass can never slip through this type test.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is AccessTime other && Equals(other);
    }

    /// <summary>
    /// Two windows are equal only when both times and all seven day flags match.
    /// </summary>
    public bool Equals(AccessTime? other)
    {
        if (other is null)
        {
            return false;
        }

        // The same instance is equal to itself, so the field checks are skipped.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // For example, 08:00–17:00 Mon–Fri and 08:00–17:00 Mon–Sat are unequal. Keep these fields
        // in step with GetHashCode so equal windows always hash alike.
        return
            Mon.Equals(other.Mon) &&
            Tue.Equals(other.Tue) &&
            Wed.Equals(other.Wed) &&
            Thu.Equals(other.Thu) &&
            Fri.Equals(other.Fri) &&
            Sat.Equals(other.Sat) &&
            Sun.Equals(other.Sun) &&
            StartTime.Equals(other.StartTime) &&
            EndTime.Equals(other.EndTime);
    }
}
