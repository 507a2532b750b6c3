/*
 * Holds a validity window whose UTC start and end are converted once, at construction, into the
 * given time zone through TimeZoneHelper, then exposed as date-only and full date-time views.
 * Expiry is also decided only at construction.
 */
using System;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Validations;

namespace JaldaTra.Application.Roles;

public class ValidityPeriod : IValidityPeriodData
{
    private Guid _id;
    private readonly bool _hasExpired;
    private readonly DateTime? _validFromConvertedToTimeZone;
    private readonly DateTime? _validToConvertedToTimeZone;
    private string _timeZone;

    [NonSerialized]
    internal string transientText;

    public ValidityPeriod(Guid id, DateTime? validFrom, DateTime? validTo, string timeZone)
    {
        // Compares the unconverted UTC end with the current UTC time, so the flag never changes
        // later and a null end never counts as expired; an end one minute ago gives true.
        _hasExpired = validTo is not null && validTo < DateTime.UtcNow ? true : false;

        Id = id;
        _validFromConvertedToTimeZone = TimeZoneHelper.ConvertFromUtc(validFrom, timeZone);
        _validToConvertedToTimeZone = TimeZoneHelper.ConvertFromUtc(validTo, timeZone);
        TimeZone = timeZone;
    }

    public Guid Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public bool HasExpired
    {
        get { return _hasExpired; }
    }

    public DateTime? ValidFromConvertedToTimeZone
    {
        get { return _validFromConvertedToTimeZone; }
    }

    public DateTime? ValidToConvertedToTimeZone
    {
        get { return _validToConvertedToTimeZone; }
    }

    public string TimeZone
    {
        get { return _timeZone; }
        set { _timeZone = value; }
    }

    public DateTime? ValidFromDate
    {
        // Drops the time of day, so 14:30 becomes midnight of the same converted day; null stays
        // null.
        get { return ValidFromConvertedToTimeZone?.Date; }
    }

    public DateTime? ValidFromTime
    {
        get { return ValidFromConvertedToTimeZone; }
    }

    public DateTime? ValidToDate
    {
        get { return ValidToConvertedToTimeZone?.Date; }
    }

    public DateTime? ValidToTime
    {
        get { return ValidToConvertedToTimeZone; }
    }

    public string SelectedTimeZoneId
    {
        // Reads TimeZone, so it follows any later change made through that setter.
        get { return TimeZone; }
    }
}
