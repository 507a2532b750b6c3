/*
 * Holds one validity period as separate start and end date and time parts plus a selected time
 * zone, and keeps its own per-property error lists exposed through INotifyDataErrorInfo. Each
 * change to a date or time part usually raises ValidityChanging first, then rebuilds the per-zone
 * list items, recomputes the actual start and end against the current time in the selected zone,
 * and raises ValidationComplete with the part's name. Validate rebuilds errors from scratch, and
 * AddError drops errors for parts that cannot be edited. The first constructor builds a new empty
 * period; the second loads an existing one and records its original values afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Users;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class
    ValidityPeriodViewModel : LocalizableObservableValidator, IValidityPeriodData, IEquatable<ValidityPeriodViewModel>,
    INotifyDataErrorInfo
{
    /// <summary>
    /// Set only by the second constructor after all parts are assigned, so they stay null for a new
    /// period; ConstructOriginalValidFromDateTime and ConstructOriginalValidToDateTime combine
    /// them.
    /// </summary>
    private readonly DateTime? _originalValidFromTime;
    private readonly DateTime? _originalValidToDate;
    private readonly DateTime? _originalValidToTime;
    private readonly DateTime? _originalValidFromDate;
    private readonly IValidityPeriodValidator _validityPeriodValidator;
    private readonly ITimeZoneHelper _timeZoneHelper;

    /// <summary>
    /// Written only by ConstructActualDateTimes, from the validator's combination of the date and
    /// time parts with the current time.
    /// </summary>
    [ObservableProperty] private DateTime? _actualFromDateTime;

    [ObservableProperty] private DateTime? _actualToDateTime;

    /// <summary>
    /// False for a shared role, or for an existing period whose start the time zone helper reports
    /// as within one hour. It gates start errors in AddError, the start-time revert and
    /// ValidationComplete for the start time.
    /// </summary>
    [ObservableProperty] private bool _canEditValidFromDate;

    [ObservableProperty] private bool _isSharedRole;

    [ObservableProperty] private bool _canEditValidToDate;

    [ObservableProperty] [TrackForChanges] private bool _isEnded;

    [ObservableProperty] private bool _use24HourClock;

    [ObservableProperty] [TrackForChanges] private DateTime? _validFromDate;

    /// <summary>
    /// Becomes true the first time ValidFromDate changes to a different value and is never reset. A
    /// new period reports its start only once this is true.
    /// </summary>
    private bool _isValidFromDateValueChanged;

    [ObservableProperty] [TrackForChanges] private DateTime? _validFromTime;
    /// <summary>
    /// Captures the first non-null start time assigned; a null assignment leaves it unset. The
    /// start-time hooks revert to it while the start is not editable.
    /// </summary>
    private DateTime? _origValidFromTime;

    [ObservableProperty] [TrackForChanges] private DateTime? _validToDate;

    [ObservableProperty] [TrackForChanges] private DateTime? _validToTime;
    /// <summary>
    /// Same capture rule as _origValidFromTime, used for the end-time revert.
    /// </summary>
    private DateTime? _origValidToTime;

    [ObservableProperty] private bool _areTimeZonesVisible;

    [ObservableProperty] private bool _isNew;

    [ObservableProperty] private bool _canBeRemoved;

    [ObservableProperty] private bool _hasMultiplePeriods;

    [ObservableProperty] private ICollection<TimeZoneMapping> _timeZones = new List<TimeZoneMapping>();

    [ObservableProperty] private ICollection<TimeZoneListItemViewModel> _timeZoneListItems =
        new List<TimeZoneListItemViewModel>();

    [ObservableProperty] private string _selectedTimeZoneId;

    /// <summary>
    /// A key is created only by AddError, which then always adds a message, so every key has at
    /// least one entry and HasErrors can test for any key.
    /// </summary>
    private readonly Dictionary<string, List<string>> _errorsByPropertyName = new();

    /// <summary>
    /// Builds a new period with no dates. Assigning TimeZones builds the list items, and assigning
    /// SelectedTimeZoneId runs OnSelectedTimeZoneIdChanged here while IsNew is still false, before
    /// it is set below.
    /// </summary>
    public ValidityPeriodViewModel(
        int automationId,
        IValidityPeriodValidator validityPeriodValidator,
        IEnumerable<TimeZoneMapping> timeZones,
        string selectedTimeZone,
        bool use24HourClock,
        bool areTimeZonesVisible,
        bool canBeRemoved,
        ITimeZoneHelper timeZoneHelper,
        IMessenger messenger,
        ILocalizationService localizationService,
        bool isSharedRole = false)
        : base(messenger, localizationService)
    {
        _validityPeriodValidator = validityPeriodValidator;
        _timeZoneHelper = timeZoneHelper;
        IsSharedRole = isSharedRole;
        _automationId = automationId;
        CanEditValidToDate = !IsSharedRole;
        CanEditValidFromDate = !IsSharedRole;
        Use24HourClock = use24HourClock;
        TimeZones = timeZones.ToObservableCollection();
        SelectedTimeZoneId = selectedTimeZone;
        _validFromHintText = CommonStrings.StartDate;
        _validToHintText = CommonStrings.EndDate;
        // Runs with all parts null, so no Required error is added and only the validator's result
        // can add errors.
        Validate(nameof(ValidFromDate));
        _id = Guid.NewGuid();
        IsNew = true;
        AreTimeZonesVisible = areTimeZonesVisible;
        // Goes through OnHasMultiplePeriodsChanged, which sets CanBeRemoved from this value only
        // when the start is editable.
        HasMultiplePeriods = canBeRemoved;
        PageState = IxneZoControlPageState.New;
    }

    /// <summary>
    /// Loads an existing period. Each part assignment runs its change hooks, which also capture the
    /// first start and end times for the revert logic. The originals are read back from the
    /// properties only after all assignments.
    /// </summary>
    public ValidityPeriodViewModel(
        Guid id,
        int automationId,
        IValidityPeriodValidator validityPeriodValidator,
        IEnumerable<TimeZoneMapping> timeZones,
        string selectedTimeZone,
        bool use24HourClock,
        DateTime? validFrom,
        DateTime? validTo,
        bool hasMultiplePeriods,
        ITimeZoneHelper timeZoneHelper,
        IMessenger messenger,
        ILocalizationService localizationService,
        bool isSharedRole = false)
        : base(messenger, localizationService)
    {
        PageState = IxneZoControlPageState.Initializing;
        _validityPeriodValidator = validityPeriodValidator;
        _timeZoneHelper = timeZoneHelper;
        // Computed from the parameter before the parts are set, using validFrom as both date and
        // time; OnSelectedTimeZoneIdChanged recomputes it once the zone is assigned.
        CanEditValidFromDate =
            !isSharedRole && !(_timeZoneHelper.IsWithinOneHour(
                ValidityPeriodValidator.ConstructValidationDate(validFrom, validFrom),
                selectedTimeZone));
        CanEditValidToDate = !isSharedRole;
        IsSharedRole = isSharedRole;
        _id = id;
        _automationId = automationId;
        TimeZones = timeZones.ToObservableCollection();
        Use24HourClock = use24HourClock;
        // Hooks fired here run before SelectedTimeZoneId is set, so ConstructActualDateTimes uses
        // the local clock.
        ValidFromDate = validFrom;
        ValidFromTime = validFrom;
        ValidToDate = validTo;
        ValidToTime = validTo;
        SelectedTimeZoneId = selectedTimeZone;
        IsNew = false;
        HasMultiplePeriods = hasMultiplePeriods;
        _originalValidFromDate = ValidFromDate;
        _originalValidFromTime = ValidFromTime;
        _originalValidToDate = ValidToDate;
        _originalValidToTime = ValidToTime;
        PageState = IxneZoControlPageState.Existing;
    }

    public event EventHandler<string>? ValidationComplete;
    public event EventHandler<ValidityPeriodEventArgs>? ValidityChanging;

    /// <summary>
    /// Current time in the selected zone truncated to whole seconds, refreshed by
    /// ConstructActualDateTimes.
    /// </summary>
    public DateTime CurrentDateTime { get; private set; }

    private readonly int _automationId;
    public int AutomationId => _automationId;

    private readonly Guid _id;
    public Guid Id => _id;

    private readonly string _languageName = UserInterfaceConstants.LanguageName;
    public string LanguageName => _languageName;

    private readonly string _validFromHintText = CommonStrings.StartDate;
    public string ValidFromHintText => _validFromHintText;

    private readonly string _validToHintText = CommonStrings.EndDate;
    public string ValidToHintText => _validToHintText;

    public bool HasErrors => _errorsByPropertyName.Any();
    public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

    /// <summary>
    /// TimeZoneInfo.ConvertTime treats an unspecified kind as local, so the shown date is the
    /// value's local moment seen in the target zone.
    /// </summary>
    private static string GetDate(DateTime? dateTime, TimeZoneInfo timeZone)
    {
        return dateTime is null
            ? string.Empty
            : TimeZoneInfo.ConvertTime(dateTime.Value, timeZone).ToShortDateString();
    }

    private static string GetTime(DateTime? dateTime, TimeZoneInfo timeZone)
    {
        return dateTime is null
            ? string.Empty
            : TimeZoneInfo.ConvertTime(dateTime.Value, timeZone).ToLongTimeString();
    }

    /// <summary>
    /// A null date reads as indefinite whatever the time. A mapping with no Windows zone shows a
    /// marker with its IANA id. Otherwise date and time are converted from their own values; a null
    /// time leaves a trailing space after the date.
    /// </summary>
    private static string GetFullDate(DateTime? date, DateTime? time, TimeZoneMapping timeZone)
    {
        return (date, timeZone.WindowsZone) switch
        {
            (null, _) => SharedStrings.Indefinitely,
            (_, null) => "UNKNOWN_TIMEZONE " + timeZone.Iana,
            _ => GetDate(date, timeZone.WindowsZone) + " " + GetTime(time, timeZone.WindowsZone)
        };
    }

    /// <summary>
    /// Identity is the Id alone, so two view models with the same Id but different dates are equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return this switch
        {
            _ when ReferenceEquals(this, obj) => true,
            _ when obj is null => false,
            _ when obj is ValidityPeriodViewModel otherValidityPeriod => Equals(otherValidityPeriod),
            _ => false
        };
    }

    /// <summary>
    /// Hashes only Id to stay consistent with both Equals overloads.
    /// </summary>
    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

    public override void UpdateLocalization()
    {
    }

    /// <summary>
    /// A new period whose start date was never changed yields null instead of the computed start.
    /// </summary>
    public DateTime? ConstructValidFromDateTime()
    {
        return !IsNew || _isValidFromDateValueChanged
            ? ActualFromDateTime
            : default(DateTime?);
    }

    public DateTime? ConstructValidToDateTime()
    {
        return ActualToDateTime;
    }

    /// <summary>
    /// For a new period that has been touched, the originals are still null, so the result comes
    /// from combining null parts.
    /// </summary>
    public DateTime? ConstructOriginalValidFromDateTime()
    {
        return IsNew && !_isValidFromDateValueChanged
            ? null
            : ValidityPeriodValidator.ConstructValidationDate(_originalValidFromDate, _originalValidFromTime);
    }

    public DateTime? ConstructOriginalValidToDateTime()
    {
        return ValidityPeriodValidator.ConstructValidationDate(_originalValidToDate, _originalValidToTime);
    }

    public IEnumerable<string> GetPropertiesWithError()
    {
        return _errorsByPropertyName.Select(e => e.Key);
    }

    /// <summary>
    /// Clears every error first, so only the errors found by the latest call remain.
    /// </summary>
    public void Validate(string propertyName)
    {
        ClearAllErrors();

        // A time without a date on either side yields Required on that date.
        if (ValidToTime is not null && ValidToDate is null)
        {
            AddError(nameof(ValidToDate), CommonStrings.Required);
        }

        if (ValidFromTime is not null && ValidFromDate is null)
        {
            AddError(nameof(ValidFromDate), CommonStrings.Required);
        }
        else if (SelectedTimeZoneId is null)
        {
            return;
        }

        TimeZoneInfo timeZone;
        try
        {
            timeZone = global::TimeZoneHelper.FindTimeZone(SelectedTimeZoneId!);
        }
        catch (ArgumentException)
        {
            // An unresolvable zone ends validation quietly, keeping only the Required errors.
            return;
        }

        // Names other than the four date and time parts map to null.
        var result = _validityPeriodValidator.Validate(ValidFromDate, ValidFromTime, ValidToDate, ValidToTime,
            timeZone, MapChangedProperty(propertyName));

        switch (result)
        {
            // Past-date and past-time errors go under the name passed in, while overlap errors go
            // on both sides of the period. Any other result adds nothing.
            case ValidityPeriodValidationResult.PastDate:
                AddError(propertyName, UsersStrings.DateInThePast);
                break;
            case ValidityPeriodValidationResult.PastTime:
                AddError(propertyName, UsersStrings.TimeInThePast);
                break;
            case ValidityPeriodValidationResult.OverlappingDates:
                AddError(nameof(ValidFromDate), UsersStrings.OverlappingDates);
                AddError(nameof(ValidToDate), UsersStrings.OverlappingDates);
                break;
            case ValidityPeriodValidationResult.OverlappingTimes:
                AddError(nameof(ValidFromTime), UsersStrings.OverlappingTimes);
                AddError(nameof(ValidToTime), UsersStrings.OverlappingTimes);
                break;
        }
    }

    public void AddError(string propertyName, string error)
    {
        // && binds tighter than ||, so start-part errors are dropped when the start is not
        // editable and end-part errors when the end is not editable.
        if ((propertyName.Equals(nameof(ValidFromDate)) || propertyName.Equals(nameof(ValidFromTime))) &&
            !CanEditValidFromDate ||
            (propertyName.Equals(nameof(ValidToDate)) || propertyName.Equals(nameof(ValidToTime))) &&
            !CanEditValidToDate)
        {
            return;
        }

        if (!_errorsByPropertyName.ContainsKey(propertyName))
        {
            _errorsByPropertyName[propertyName] = new List<string>();
        }

        // Duplicate messages are ignored and raise no ErrorsChanged.
        if (!_errorsByPropertyName[propertyName].Contains(error))
        {
            _errorsByPropertyName[propertyName].Add(error);
            OnErrorsChanged(propertyName);
        }
    }

    public void RemoveError(string propertyName)
    {
        if (!_errorsByPropertyName.ContainsKey(propertyName))
        {
            return;
        }

        _errorsByPropertyName.Remove(propertyName);
        OnErrorsChanged(propertyName);
    }

    /// <summary>
    /// Raises ErrorsChanged for the four parts even if they had no errors; errors kept under other
    /// names are removed without an event for those names.
    /// </summary>
    public void ClearAllErrors()
    {
        _errorsByPropertyName.Clear();
        OnErrorsChanged(nameof(ValidFromDate));
        OnErrorsChanged(nameof(ValidFromTime));
        OnErrorsChanged(nameof(ValidToDate));
        OnErrorsChanged(nameof(ValidToTime));
    }

    public bool Equals(ValidityPeriodViewModel? other)
    {
        return this switch
        {
            _ when ReferenceEquals(this, other) => true,
            _ when other is null => false,
            _ => Id.Equals(other.Id)
        };
    }

    /// <summary>
    /// A null or empty name returns no errors rather than errors for the whole object. A known name
    /// returns the stored list itself, not a copy.
    /// </summary>
    public IEnumerable GetErrors(string? propertyName)
    {
        return string.IsNullOrEmpty(propertyName)
                   ? Enumerable.Empty<string>()
                   : _errorsByPropertyName.TryGetValue(propertyName, out var value)
                       ? value
                       : new List<string>()
               ;
    }

    /// <summary>
    /// Example: 14:03:27.845 in the selected zone becomes 14:03:27 with an unspecified kind, and
    /// that value is passed to the validator to fill the actual start and end.
    /// </summary>
    private void ConstructActualDateTimes()
    {
        var now = SelectedTimeZoneId is null
                      ? DateTime.Now
                      : TryConvertValidationDateTimeToSelectedTimeZone();

        CurrentDateTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

        (ActualFromDateTime, ActualToDateTime) = ValidityPeriodValidator.ConstructActualValidationDateTime(
            ValidFromDate, ValidFromTime, ValidToDate, ValidToTime, CurrentDateTime);
        // Ends the method before the local function declared below.
        return;

        // Falls back to the local clock when the zone id cannot be resolved.
        DateTime TryConvertValidationDateTimeToSelectedTimeZone()
        {
            try
            {
                return TimeZoneInfo.ConvertTime(DateTime.Now, global::TimeZoneHelper.FindTimeZone(SelectedTimeZoneId!));
            }
            catch (ArgumentException)
            {
                return DateTime.Now;
            }
        }
    }

    private void OnErrorsChanged(string propertyName)
    {
        ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
    }

    private ValidityPeriodChangedProperty? MapChangedProperty(string changedProperty)
    {
        return changedProperty switch
        {
            nameof(ValidFromDate) => ValidityPeriodChangedProperty.StartDate,
            nameof(ValidFromTime) => ValidityPeriodChangedProperty.StartTime,
            nameof(ValidToDate) => ValidityPeriodChangedProperty.EndDate,
            nameof(ValidToTime) => ValidityPeriodChangedProperty.EndTime,
            _ => null
        };
    }

    /// <summary>
    /// ChangingValue carries the property name and Value the incoming value.
    /// </summary>
    public class ValidityPeriodEventArgs : EventArgs
    {
        public string? ChangingValue { get; set; }
        public DateTime? Value { get; set; }
    }

    /// <summary>
    /// Fires before the backing field changes, so listeners still read the old value from the view
    /// model.
    /// </summary>
    partial void OnValidFromDateChanging(DateTime? value)
    {
        ValidityChanging?.Invoke(this, new ValidityPeriodEventArgs
        {
            Value = value,
            ChangingValue = nameof(ValidFromDate)
        });
    }

    /// <summary>
    /// List items and actual times are refreshed before ValidationComplete, so listeners see the
    /// updated values.
    /// </summary>
    partial void OnValidFromDateChanged(DateTime? oldValue, DateTime? newValue)
    {
        var valueChanged = oldValue != newValue;

        if (valueChanged)
        {
            _isValidFromDateValueChanged = true;
        }

        // Called directly because the list items' start and end text depends on the date parts,
        // not only on TimeZones.
        OnTimeZonesChanged(TimeZones);
        ConstructActualDateTimes();
        ValidationComplete?.Invoke(this, nameof(ValidFromDate));
    }

    /// <summary>
    /// While the start is not editable, a change from a captured time to a different non-null time
    /// raises no ValidityChanging; the changed hook then reverts it.
    /// </summary>
    partial void OnValidFromTimeChanging(DateTime? value)
    {
        switch (value, _origValidFromTime)
        {
            case (not null, not null) when !CanEditValidFromDate && value != _origValidFromTime:
                return;
        }

        ValidityChanging?.Invoke(this, new ValidityPeriodEventArgs
        {
            Value = value,
            ChangingValue = nameof(ValidFromTime)
        });
    }

    partial void OnValidFromTimeChanged(DateTime? oldValue, DateTime? newValue)
    {
        if (!_origValidFromTime.HasValue)
        {
            _origValidFromTime = newValue;
        }

        // Assigning back re-enters both hooks. Example: captured 09:00, user picks 10:00. The
        // setter writes 09:00, the nested pass does not match this condition, refreshes items and
        // actual times, then returns below without ValidationComplete.
        if (!CanEditValidFromDate && oldValue.HasValue && newValue.HasValue && newValue != _origValidFromTime)
        {
            ValidFromTime = _origValidFromTime;
            return;
        }

        OnTimeZonesChanged(TimeZones);
        ConstructActualDateTimes();

        // A non-editable start still gets fresh actual times but raises no ValidationComplete.
        if (!CanEditValidFromDate)
        {
            return;
        }

        ValidationComplete?.Invoke(this, nameof(ValidFromTime));
    }

    partial void OnValidToDateChanging(DateTime? value)
    {
        ValidityChanging?.Invoke(this, new ValidityPeriodEventArgs
        {
            Value = value,
            ChangingValue = nameof(ValidToDate)
        });
    }

    partial void OnValidToDateChanged(DateTime? value)
    {
        OnTimeZonesChanged(TimeZones);
        ConstructActualDateTimes();
        ValidationComplete?.Invoke(this, nameof(ValidToDate));
    }

    partial void OnValidToTimeChanging(DateTime? value)
    {
        ValidityChanging?.Invoke(this, new ValidityPeriodEventArgs
        {
            Value = value,
            ChangingValue = nameof(ValidToTime)
        });
    }

    partial void OnValidToTimeChanged(DateTime? oldValue, DateTime? newValue)
    {
        if (!_origValidToTime.HasValue)
        {
            _origValidToTime = newValue;
        }

        // Same revert as for the start time, but after the nested pass ValidationComplete is still
        // raised, even when the end is not editable.
        if (!CanEditValidToDate && oldValue.HasValue && newValue.HasValue && newValue != _origValidToTime)
        {
            ValidToTime = _origValidToTime;
            return;
        }

        OnTimeZonesChanged(TimeZones);
        ConstructActualDateTimes();
        ValidationComplete?.Invoke(this, nameof(ValidToTime));
    }

    /// <summary>
    /// Evaluated only when HasMultiplePeriods changes; a later change to CanEditValidFromDate does
    /// not update CanBeRemoved.
    /// </summary>
    partial void OnHasMultiplePeriodsChanged(bool value)
    {
        if (CanEditValidFromDate)
        {
            CanBeRemoved = value;
        }
        else
        {
            CanBeRemoved = false;
        }
    }

    /// <summary>
    /// One list item per mapping, carrying its IANA id and the period's start and end formatted in
    /// that zone.
    /// </summary>
    partial void OnTimeZonesChanged(ICollection<TimeZoneMapping> value)
    {
        TimeZoneListItems = value.Select(x => new TimeZoneListItemViewModel
        {
            TimeZoneId = x.Iana,
            StartTime = GetFullDate(ValidFromDate, ValidFromTime, x),
            EndTime = GetFullDate(ValidToDate, ValidToTime, x)
        }).ToObservableCollection();
    }

    partial void OnSelectedTimeZoneIdChanged(string? value)
    {
        // For a new period the start's editability is left as it is.
        if (!IsNew)
        {
            CanEditValidFromDate = !IsSharedRole &&
                                   !_timeZoneHelper.IsWithinOneHour(
                                       ValidityPeriodValidator.ConstructValidationDate(ValidFromDate,
                                           ValidFromTime), value);
        }

        CanEditValidToDate = !IsSharedRole;
        // Clears first so no stale errors remain if none of the parts below gets validated.
        ClearAllErrors();

        // Parts are checked in the order start time, end time, start date, end date. Each Validate
        // call clears all errors, so the method stops after the first part that leaves errors to
        // keep them. For example, a past start time is reported, and the end time is never
        // checked.
        if (ValidFromTime is not null && CanEditValidFromDate)
        {
            Validate(nameof(ValidFromTime));
        }

        if (HasErrors)
        {
            return;
        }

        if (ValidToTime is not null)
        {
            Validate(nameof(ValidToTime));
        }

        if (HasErrors)
        {
            return;
        }

        if (ValidFromDate is not null && CanEditValidFromDate)
        {
            Validate(nameof(ValidFromDate));
        }

        if (HasErrors)
        {
            return;
        }

        if (ValidToDate is not null)
        {
            Validate(nameof(ValidToDate));
        }
    }
}
