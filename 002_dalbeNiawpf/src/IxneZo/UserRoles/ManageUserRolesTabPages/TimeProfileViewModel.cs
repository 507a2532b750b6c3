/*
 * Holds the editable state of one time profile: which weekdays are allowed, a start and end time,
 * and flags that drive its layout. Setting a weekday flag or either time runs CheckValidity, which
 * refreshes the two validity flags. Setting a time first passes it through the converter with
 * RoundUpTimeSpan and stores the result in the backing field. Layout flags feed
 * CheckShouldHeaderBeVisible. Identity is a per-instance Guid, so equality and hashing ignore
 * every edited value.
 */
using System.Windows.Markup;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class TimeProfileViewModel : ObservableValidatorBase, IEquatable<TimeProfileViewModel>, ICloneable
{
    private const double DefaultTimeSpanInMinutes = 15;

    private readonly ITimeConverter _dateTimeHelper;
    /// <summary>
    /// Random per instance and the only input to Equals and GetHashCode.
    /// </summary>
    private readonly Guid _id = Guid.NewGuid();

    private readonly XmlLanguage _timePickerLanguage = XmlLanguage.GetLanguage(UserInterfaceConstants.LanguageName);

    [ObservableProperty]
    public partial bool AreWeekdaysVisible { get; set; }

    [ObservableProperty]
    public partial bool ShouldShowHeaderRow { get; set; }

    [ObservableProperty]
    public partial bool AreWeekdaysAndTimeSelectorInSameRow { get; set; }

    [ObservableProperty]
    public partial bool IsLastElementInSameRow { get; set; }

    [ObservableProperty]
    private DateTime? _endTime;

    [ObservableProperty]
    public partial bool IsFridayAllowed { get; set; }

    [ObservableProperty]
    public partial bool IsMondayAllowed { get; set; }

    [ObservableProperty]
    public partial bool IsRemoveButtonVisible { get; set; }

    [ObservableProperty]
    public partial bool IsSaturdayAllowed { get; set; }

    [ObservableProperty]
    public partial bool IsSundayAllowed { get; set; }

    [ObservableProperty]
    public partial bool IsThursdayAllowed { get; set; }

    [ObservableProperty]
    public partial bool IsTimeProfileDaysSelectionValid { get; set; }

    [ObservableProperty]
    public partial bool IsTimeProfileDurationValid { get; set; }

    [ObservableProperty]
    public partial bool IsWeekdaysCheckboxesVertical { get; set; }

    [ObservableProperty]
    public partial bool IsTimePickersVertical { get; set; }

    [ObservableProperty]
    public partial bool IsTuesdayAllowed { get; set; }

    [ObservableProperty]
    public partial bool IsWednesdayAllowed { get; set; }

    /// <summary>
    /// Passed to the converter on every start or end time change; 15 minutes unless changed.
    /// </summary>
    [ObservableProperty]
    private TimeSpan _roundUpTimeSpan = TimeSpan.FromMinutes(DefaultTimeSpanInMinutes);

    [ObservableProperty]
    private DateTime? _startTime;

    [ObservableProperty]
    public partial bool Use24HourClock { get; set; }

    public TimeProfileViewModel(ITimeConverter dateTimeHelper, bool use24HourClock, bool isFirstTimeProfile)
    {
        // Assigned before any property is set, because setting StartTime and EndTime below runs
        // the time-change hooks, which call this converter.
        _dateTimeHelper = dateTimeHelper;
        Use24HourClock  = use24HourClock;

        if (!isFirstTimeProfile)
        {
            return;
        }

        // A first profile starts as Monday to Friday, 08:00 to 16:00 on today's local date. Each
        // assignment runs its change hook, so the stored times are the converter's results.
        IsMondayAllowed          = true;
        IsTuesdayAllowed         = true;
        IsWednesdayAllowed       = true;
        IsThursdayAllowed        = true;
        IsFridayAllowed          = true;
        IsTimeProfileDaysSelectionValid = true;

        StartTime = new          DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8,  0, 0, DateTimeKind.Local);
        EndTime   = new          DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 16, 0, 0, DateTimeKind.Local);
    }

    public XmlLanguage TimePickerLanguage => _timePickerLanguage;

    public override bool Equals(object? obj)
    {
        // && binds tighter than ||, so this reads as: the same reference, or a
        // TimeProfileViewModel with the same _id.
        return obj is not null 
            && ReferenceEquals(this, obj) 
            || obj is TimeProfileViewModel other 
            && Equals(other);
    }

    public override int GetHashCode() => _id.GetHashCode();

    /// <summary>
    /// Shallow copy that keeps _id, so a clone compares equal to its source and hashes the same.
    /// </summary>
    public object Clone() => MemberwiseClone();

    public bool Equals(TimeProfileViewModel? other)
    {
        if (other is null)
        {
            return false;
        }

        return ReferenceEquals(this, other) || _id.Equals(other._id);
    }

    private void CheckShouldHeaderBeVisible()
    {
        // The header row is always shown unless the weekdays and time selector share a row; in
        // that case it follows weekday visibility.
        if (AreWeekdaysAndTimeSelectorInSameRow)
        {
            ShouldShowHeaderRow = AreWeekdaysVisible;

            return;
        }

        ShouldShowHeaderRow = true;
    }

    private void CheckValidity()
    {
        IsTimeProfileDaysSelectionValid = IsMondayAllowed 
                                       || IsTuesdayAllowed 
                                       || IsWednesdayAllowed 
                                       || IsThursdayAllowed 
                                       || IsFridayAllowed 
                                       || IsSaturdayAllowed 
                                       || IsSundayAllowed;

        var startTime = StartTime;

        // If either time is missing there is no duration to check, so the duration counts as
        // valid.
        switch(startTime is null, EndTime is null)
        {
            case (false, false):
                break;
            default:
                IsTimeProfileDurationValid = true;

                return;
        }

        var endTime = EndTime!.Value.TimeOfDay;

        // An end at exactly midnight is invalid whatever the start. For example, start 08:00 and
        // end 00:00 fail here.
        if (endTime.Equals(new TimeSpan(0, 0, 0)))
        {
            IsTimeProfileDurationValid = false;

            return;
        }

        // Compares full DateTime values, date included. Start 08:00 and end 16:00 on the same day
        // are valid, but the same clock times with the end on an earlier date are not.
        IsTimeProfileDurationValid = StartTime < EndTime;
    }

    partial void OnAreWeekdaysVisibleChanged(bool value)
    {
        CheckShouldHeaderBeVisible();
    }

    partial void OnAreWeekdaysAndTimeSelectorInSameRowChanged(bool value)
    {
        CheckShouldHeaderBeVisible();
    }

    partial void OnEndTimeChanged(DateTime? oldValue, DateTime? newValue)
    {
        if (oldValue == newValue)
        {
            return;
        }

        if (newValue.HasValue)
        {
            // The adjusted value goes into the backing field rather than the property, so this
            // hook does not run again.
            _endTime = _dateTimeHelper.AddTimeOffset(newValue.Value, RoundUpTimeSpan);
            CheckValidity();

            return;
        }

        // For a cleared end, validation runs as if the end were 23:59:59 today, and then the field
        // goes back to null. For example, a start of 09:00 today comes out valid.
        _endTime = DateTime.Today.Add(new TimeSpan(23, 59, 59));
        CheckValidity();
        _endTime = null;
    }

    partial void OnIsFridayAllowedChanged(bool value)
    {
        CheckValidity();
    }

    partial void OnIsMondayAllowedChanged(bool value)
    {
        CheckValidity();
    }

    partial void OnIsSaturdayAllowedChanged(bool value)
    {
        CheckValidity();
    }

    partial void OnIsSundayAllowedChanged(bool value)
    {
        CheckValidity();
    }

    partial void OnIsThursdayAllowedChanged(bool value)
    {
        CheckValidity();
    }

    partial void OnIsTuesdayAllowedChanged(bool value)
    {
        CheckValidity();
    }

    partial void OnIsWednesdayAllowedChanged(bool value)
    {
        CheckValidity();
    }
    
    partial void OnStartTimeChanged(DateTime? oldValue, DateTime? newValue)
    {
        if (oldValue == newValue)
        {
            return;
        }

        if (newValue.HasValue)
        {
            // Written to the backing field for the same reason as in the end-time hook.
            _startTime = _dateTimeHelper.AddTimeOffset(newValue.Value, RoundUpTimeSpan);
            CheckValidity();

            return;
        }

        // For a cleared start, validation runs against midnight today, and then the field goes
        // back to null. With an end of 16:00 today this is valid; with an end at midnight, the
        // midnight rule marks it invalid.
        _startTime = DateTime.Today;
        CheckValidity();
        _startTime = null;
    }
}
