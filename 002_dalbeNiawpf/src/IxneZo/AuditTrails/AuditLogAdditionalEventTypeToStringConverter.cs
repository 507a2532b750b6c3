using System.Collections.Generic;
using System.Linq;
using JaldaTra.Shared.AuditLogs;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

/// <summary>
/// Turns additional audit event types into display text, but only for the four types in the
/// relevant list; every other type yields an empty string.
/// </summary>
public class AuditLogAdditionalEventTypeToStringConverter : IAuditLogAdditionalEventTypeToStringConverter
{
    private readonly IReadOnlyDictionary<AuditLogEntryLogAdditionalEventType, string> _dictionary;
    private readonly List<AuditLogEntryLogAdditionalEventType> _relevantProperties;

    public string Convert(AuditLogEntryLogAdditionalEventType value)
    {
        // This filter runs before the lookup, so a dictionary entry on its own never produces
        // text.
        if (_relevantProperties.Contains(value) == false)
        {
            return string.Empty;
        }

        // A relevant type without a dictionary entry falls back to its enum name.
        if (_dictionary.TryGetValue(value, out var result) == false)
        {
            return value.ToString();
        }

        return result;
    }

    /// <summary>
    /// The first relevant value in list order wins. An empty list, or one with no relevant value,
    /// yields an empty string. Example: [OpenSucceeded, ProgrammingDetailKeyLog,
    /// ProgrammingDetailLockDst] gives the KeyLog text.
    /// </summary>
    public string Convert(List<AuditLogEntryLogAdditionalEventType> values)
    {
        // The Where is needed because Convert returns an empty string, not null, for an irrelevant
        // value, so without it FirstOrDefault would stop at the first irrelevant one.
        return values.Where(o => _relevantProperties.Contains(o)).Select(Convert).FirstOrDefault() ?? string.Empty;
    }

    public AuditLogAdditionalEventTypeToStringConverter()
    {
        // The collection initializer calls Add, so listing a key twice throws at construction.
        // Several keys may share one display string.
        _dictionary = new Dictionary<AuditLogEntryLogAdditionalEventType, string>
        {
            { AuditLogEntryLogAdditionalEventType.OpenFailed, AuditTrailsStrings.EventOpenFailed },
            { AuditLogEntryLogAdditionalEventType.OpenSucceeded, AuditTrailsStrings.EventOpenSucceeded },
            { AuditLogEntryLogAdditionalEventType.LockProgrammingTask, AuditTrailsStrings.EventLockProgrammingTask },
            { AuditLogEntryLogAdditionalEventType.UnknownKey, AuditTrailsStrings.EventUnknownKey },
            { AuditLogEntryLogAdditionalEventType.SnapOpenKey, AuditTrailsStrings.EventSnapOpenKey },
            { AuditLogEntryLogAdditionalEventType.KeyPassFromLockNotCollectingLog, AuditTrailsStrings.EventKeyPassgeFromLockNotCollectingLog },
            { AuditLogEntryLogAdditionalEventType.KeyKeyProgrammingTask, AuditTrailsStrings.EventKeyKeyProgrammingTask },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailSingleLog, AuditTrailsStrings.EventProgrammingDetailSingleLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailProgrammedState, AuditTrailsStrings.EventLockProgrammingTask },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailMaxOpenings, JaldaTra.Shared.SharedStrings.Programmed },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyTimeLimit, AuditTrailsStrings.EventProgrammingDetailKeyTimeLimit },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailTimeProgramming, AuditTrailsStrings.EventProgrammingDetailTimeProgramming },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockBlocklist, AuditTrailsStrings.EventProgrammingDetailLockBlocklist },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockSetFactoryState, AuditTrailsStrings.SetToFactoryState },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyRestrictedAccess, AuditTrailsStrings.SetToFactoryState },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyLog, AuditTrailsStrings.EventProgrammingDetailKeyLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailStatisticsRead, AuditTrailsStrings.EventProgrammingDetailStatisticsRead },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailAdminFobIdSet, AuditTrailsStrings.EventProgrammingDetailAdminFobIdSet },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockDst, AuditTrailsStrings.EventProgrammingDetailLockDst },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockStatusRequest, AuditTrailsStrings.EventProgrammingDetailLockStatusRequest },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyStatus, AuditTrailsStrings.EventProgrammingDetailKeyLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyStatus2, AuditTrailsStrings.EventProgrammingDetailKeyStatus },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyStatus3, AuditTrailsStrings.EventProgrammingDetailKeyOnionPacket },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockOnionPacket, AuditTrailsStrings.EventProgrammingDetailRelayLockProgramming },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockErrorLog, AuditTrailsStrings.EventProgrammingDetailReadErrorLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailBlocklistFromKey, AuditTrailsStrings.EventProgrammingDetailBlocklistFromKey },
            { AuditLogEntryLogAdditionalEventType.OccuredAtIsLastKnownTimestamp, AuditTrailsStrings.EventOccuredAtIsLastKnownTimestamp },
            { AuditLogEntryLogAdditionalEventType.EventTimeLimitedKeyTimeaccessDenied, AuditTrailsStrings.EventIncorrectTime },
            { AuditLogEntryLogAdditionalEventType.CloseKeyWithin3Seconds, AuditTrailsStrings.EventExpectsClosingAfterConfirmation },
            { AuditLogEntryLogAdditionalEventType.EventOpenWithOnlineRelayDirectControl, AuditTrailsStrings.EventRelayOnDirectControl },
            { AuditLogEntryLogAdditionalEventType.UpdateEventCalendar, AuditTrailsStrings.EventCalendarUpdated },
            { AuditLogEntryLogAdditionalEventType.EventOpenWithAccessCodeControl, AuditTrailsStrings.EventAccessCodeControl },
            { AuditLogEntryLogAdditionalEventType.EventOpenWithAccessCodeControlDenied, AuditTrailsStrings.EventAccessCodeControlDenied },
            { AuditLogEntryLogAdditionalEventType.UnknownAccessCodeDenied, AuditTrailsStrings.EventCodeAccessKeyDenied },
        };
        // Only these types ever reach the dictionary lookup.
        _relevantProperties =
        [
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockDst,
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockBlocklist,
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailBlocklistFromKey,
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyLog
        ];
    }
}
