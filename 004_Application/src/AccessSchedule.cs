/*
 * Decides whether two role parameter sets differ in any field, and renders an AccessTime as
 * display text. The comparison checks scalar properties directly, then hands each collection to a
 * helper that compares counts first and then contents. The formatter lists the localized names of
 * the enabled days, then appends a start–end time range in a 12- or 24-hour pattern picked from
 * the current culture.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using System.Globalization;
using System.Text;

/// <summary>
/// Semantic difference checks for <see cref="UserRoleParameters"/> and formatting helpers for <see cref="AccessTime"/>.
/// </summary>
public sealed class AccessSchedule : IAccessPolicy
{
    /// <summary>Determines whether two role parameter sets differ semantically.</summary>
    public bool IsOverlapping(UserRoleParameters roleParameters1, UserRoleParameters roleParameters2)
    {
        // The checks short-circuit, so the result is true as soon as any one of them finds a
        // difference.
        return !roleParameters1.Name.Equals(roleParameters2.Name)
               || !roleParameters1.Description.Equals(roleParameters2.Description)
               || roleParameters1.AccessTimeType != roleParameters2.AccessTimeType
               || AreAccessTimesDifferent(roleParameters1.AccessTimes.ToList(), roleParameters2.AccessTimes.ToList())
               || AreLocksDifferent(roleParameters1.Locks.ToList(), roleParameters2.Locks.ToList())
               || ArePermissionsDifferent(roleParameters1.Permissions.ToList(), roleParameters2.Permissions.ToList())
               || AreLockGroupsDifferent(roleParameters1.LockGroups.ToList(), roleParameters2.LockGroups.ToList());
    }

    private static bool AreLocksDifferent(List<LockWithAccessTimes> list1, List<LockWithAccessTimes> list2)
    {
        if (list1.Count != list2.Count)
        {
            return true;
        }

        // Ordering both lists by Id makes the result independent of input order. SequenceEqual
        // then compares pairs using the default equality of LockWithAccessTimes.
        IEnumerable<LockWithAccessTimes> orderedList1 = list1.OrderBy(l => l.Id);
        IEnumerable<LockWithAccessTimes> orderedList2 = list2.OrderBy(l => l.Id);

        return !orderedList1.SequenceEqual(orderedList2);
    }

    private static bool AreAccessTimesDifferent(List<AccessTime>? list1, List<AccessTime>? list2)
    {
        // Two null lists count as equal, while exactly one null list counts as a difference.
        if (list1 == null)
        {
            return list2 != null;
        }

        if (list2 == null)
        {
            return true;
        }

        if (list1.Count != list2.Count)
        {
            return true;
        }

        // Except removes from list1 every element that has a match in list2 under
        // AccessTimeComparer, so element order does not matter here.
        return list1.Except(list2, new AccessTimeComparer()).Any();
    }

    private static bool ArePermissionsDifferent(List<RolePermission> list1, List<RolePermission> list2)
    {
        if (list1.Count != list2.Count)
        {
            return true;
        }

        return list1.Except(list2).Any();
    }

    private static bool AreLockGroupsDifferent(List<LockGroupWithAccessTimes>? list1, List<LockGroupWithAccessTimes>? list2)
    {
        // With the null-conditional counts, a null list and an empty list compare as null versus 0
        // and count as different. Two null lists pass this check and reach the next one.
        if (list1?.Count != list2?.Count)
        {
            return true;
        }

        if (list1 == null || list2 == null)
        {
            return false;
        }

        return list1.Except(list2).Any();
    }

    /// <summary>Returns a formatted string representation of an <see cref="AccessTime"/>.</summary>
    public string FormatAccessTime(AccessTime accessTime)
    {
        string shortPattern;

        // A "tt" in the culture's short time pattern means it uses an AM/PM designator, so the
        // 12-hour pattern is chosen.
        if (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("tt"))
        {
            shortPattern = "h:mm tt";
        }
        else
        {
            shortPattern = "HH:mm";
        }

        var dayStringBuilder = new StringBuilder();

        // Days are appended in Monday-to-Sunday order, with ", " added only once something is
        // already present. For example, Mon and Wed enabled gives "Mon, Wed".
        if (accessTime.Mon)
        {
            dayStringBuilder.Append(SharedStrings.Mon);
        }

        if (accessTime.Tue)
        {
            dayStringBuilder.Append(dayStringBuilder.Length > 0 ? ", " + SharedStrings.Tue : SharedStrings.Tue);
        }

        if (accessTime.Wed)
        {
            dayStringBuilder.Append(dayStringBuilder.Length > 0 ? ", " + SharedStrings.Wed : SharedStrings.Wed);
        }

        if (accessTime.Thu)
        {
            dayStringBuilder.Append(dayStringBuilder.Length > 0 ? ", " + SharedStrings.Thu : SharedStrings.Thu);
        }

        if (accessTime.Fri)
        {
            dayStringBuilder.Append(dayStringBuilder.Length > 0 ? ", " + SharedStrings.Fri : SharedStrings.Fri);
        }

        if (accessTime.Sat)
        {
            dayStringBuilder.Append(dayStringBuilder.Length > 0 ? ", " + SharedStrings.Sat : SharedStrings.Sat);
        }

        if (accessTime.Sun)
        {
            dayStringBuilder.Append(dayStringBuilder.Length > 0 ? ", " + SharedStrings.Sun : SharedStrings.Sun);
        }

        var days = dayStringBuilder.ToString();
        // Only the end time goes through FormatTimeForDisplay, so a start of 00:00 is printed as a
        // time. An end of 00:00 gives, for example, "Mon, Wed 9:00 AM - Midnight".
        var time = $" {accessTime.StartTime.ToString(shortPattern, CultureInfo.CurrentCulture)} - {FormatTimeForDisplay(accessTime.EndTime, shortPattern)}";

        return days + time;
    }

    private static string FormatTimeForDisplay(TimeOnly time, string format)
    {
        // TimeOnly.MinValue is 00:00, shown as the Midnight string.
        if (time == TimeOnly.MinValue)
        {
            return SharedStrings.Midnight;
        }

        return time.ToString(format, CultureInfo.CurrentCulture);
    }
}
