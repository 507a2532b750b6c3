/*
 * Turns audit-log additional event types into display text for the audit trail view. A table built
 * in the constructor maps event types to localized strings, and a separate short list decides
 * which types are shown at all. The single-value Convert checks that list first and then looks up
 * the table. The list overload filters a sequence and returns the text of the first value that
 * passes, reusing the single-value path. Neither collection is changed after construction.
 */
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Shared.AuditLogs;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public class AuditLogAdditionalEventTypeToStringConverter : IAuditLogAdditionalEventTypeToStringConverter
{
    /// <summary>
    /// Several keys share one string: both factory-state entries map to one text,
    /// ProgrammingDetailKeyLog and ProgrammingDetailLockLogRead share another, and
    /// LockProgrammingTask and ProgrammingDetailLockProgramming share a third.
    /// </summary>
    private readonly IReadOnlyDictionary<AuditLogEntryLogAdditionalEventType, string> _dictionary;
    /// <summary>
    /// Acts as the gate for both Convert overloads. A value missing here yields an empty string
    /// even when the dictionary has text for it. Contains is a linear scan, which is cheap for four
    /// entries.
    /// </summary>
    private readonly List<AuditLogEntryLogAdditionalEventType> _relevantProperties;

    public string Convert(AuditLogEntryLogAdditionalEventType value)
    {
        // Example: OpenFailed has a table entry but is not in the relevant list, so it returns an
        // empty string here.
        if (_relevantProperties.Contains(value) == false)
        {
            return string.Empty;
        }

        // For a relevant value with no table entry, the enum member's name is returned instead of
        // localized text.
        if (_dictionary.TryGetValue(value, out var result) == false)
        {
            return value.ToString();
        }

        return result;
    }

    /// <summary>
    /// The first relevant value in list order wins. An empty list, or one with no relevant value,
    /// yields an empty string. Example: [OpenSucceeded, ProgrammingDetailKeyLog,
    /// ProgrammingDetailLockDST] gives the KeyLog text.
    /// </summary>
    public string Convert(List<AuditLogEntryLogAdditionalEventType> values)
    {
        // Where drops non-relevant values before any conversion, and FirstOrDefault stops at the
        // first result, so later values are never converted. With no match it yields null, which
        // ?? turns into an empty string. A null list throws from Where.
        return values.Where(o => _relevantProperties.Contains(o)).Select(Convert).FirstOrDefault() ?? string.Empty;
    }

    public AuditLogAdditionalEventTypeToStringConverter()
    {
        // Built once per instance. A duplicate key here would throw ArgumentException, because the
        // collection initializer calls Add for each pair.
        _dictionary = new Dictionary<AuditLogEntryLogAdditionalEventType, string>
        {
            { AuditLogEntryLogAdditionalEventType.OpenFailed, AuditTrailsStrings.EventOpenFailed },
            { AuditLogEntryLogAdditionalEventType.OpenSucceeded, AuditTrailsStrings.EventOpenSucceeded },
            { AuditLogEntryLogAdditionalEventType.LockProgrammingTask, AuditTrailsStrings.EventLockProgrammingTask },
            { AuditLogEntryLogAdditionalEventType.UnknownKey, AuditTrailsStrings.EventUnknownKey },
            { AuditLogEntryLogAdditionalEventType.SnapOpenKey, AuditTrailsStrings.EventSnapOpenKey },
            { AuditLogEntryLogAdditionalEventType.KeyPassageFromLockNotCollectingLog, AuditTrailsStrings.EventKeyPassgeFromLockNotCollectingLog },
            { AuditLogEntryLogAdditionalEventType.KeyProgrammingTask, AuditTrailsStrings.EventKeyKeyProgrammingTask },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailSingleLog, AuditTrailsStrings.EventProgrammingDetailSingleLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockProgramming, AuditTrailsStrings.EventLockProgrammingTask },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyProgramming, JaldaTra.Shared.SharedStrings.Programmed },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyTimeLimit, AuditTrailsStrings.EventProgrammingDetailKeyTimeLimit },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailTimeProgramming, AuditTrailsStrings.EventProgrammingDetailTimeProgramming },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockBlocklist, AuditTrailsStrings.EventProgrammingDetailLockBlocklist },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockFactoryState, AuditTrailsStrings.SetToFactoryState },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyFactoryState, AuditTrailsStrings.SetToFactoryState },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyLog, AuditTrailsStrings.EventProgrammingDetailKeyLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailStatisticsLogRead, AuditTrailsStrings.EventProgrammingDetailStatisticsRead },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailAdminFobIdSet, AuditTrailsStrings.EventProgrammingDetailAdminFobIdSet },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockDST, AuditTrailsStrings.EventProgrammingDetailLockDst },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockStatusRequest, AuditTrailsStrings.EventProgrammingDetailLockStatusRequest },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockLogRead, AuditTrailsStrings.EventProgrammingDetailKeyLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyStatus, AuditTrailsStrings.EventProgrammingDetailKeyStatus },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyOnionPacket, AuditTrailsStrings.EventProgrammingDetailKeyOnionPacket },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailRelayLockProgramming, AuditTrailsStrings.EventProgrammingDetailRelayLockProgramming },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailReadErrorLog, AuditTrailsStrings.EventProgrammingDetailReadErrorLog },
            { AuditLogEntryLogAdditionalEventType.ProgrammingDetailBlocklistFromKey, AuditTrailsStrings.EventProgrammingDetailBlocklistFromKey },
            { AuditLogEntryLogAdditionalEventType.EventOccuredAtIsLastKnownTimestamp, AuditTrailsStrings.EventOccuredAtIsLastKnownTimestamp },
            { AuditLogEntryLogAdditionalEventType.IncorrectTime, AuditTrailsStrings.EventIncorrectTime },
            { AuditLogEntryLogAdditionalEventType.ExpectsClosingAfterConfirmation, AuditTrailsStrings.EventExpectsClosingAfterConfirmation },
            { AuditLogEntryLogAdditionalEventType.RelayOnDirectControl, AuditTrailsStrings.EventRelayOnDirectControl },
            { AuditLogEntryLogAdditionalEventType.CalendarUpdated, AuditTrailsStrings.EventCalendarUpdated },
            { AuditLogEntryLogAdditionalEventType.AccessCodeControl, AuditTrailsStrings.EventAccessCodeControl },
            { AuditLogEntryLogAdditionalEventType.AccessCodeControlDenied, AuditTrailsStrings.EventAccessCodeControlDenied },
            { AuditLogEntryLogAdditionalEventType.CodeAccessKeyDenied, AuditTrailsStrings.EventCodeAccessKeyDenied },
        };
        // Only these four types produce text, and each also has a dictionary entry. Their order
        // here does not decide which value wins in the list overload; the input list's order does.
        _relevantProperties =
        [
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockDST,
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailLockBlocklist,
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailBlocklistFromKey,
            AuditLogEntryLogAdditionalEventType.ProgrammingDetailKeyLog
        ];
    }
}
