/*
 * Names the extra event kinds an audit log entry can carry. They are numbered 0 through 35 with no
 * gaps, and Unknown follows at 36.
 */
namespace JaldaTra.Shared.AuditLogs;

public enum AuditLogEntryLogAdditionalEventType
{
    OpenFailed                            = 0,
    LockProgrammingTask                   = 1,
    OpenSucceeded                         = 2,
    ExpectsClosingAfterConfirmation       = 3,
    UnknownKey                            = 4,
    SnapOpenKey                           = 5,
    RelayOn                               = 6,
    RelayOff                              = 7,
    KeyPassageFromLockNotCollectingLog    = 8,
    KeyProgrammingTask                    = 9,
    EventOccuredAtIsLastKnownTimestamp    = 10,
    IncorrectTime                         = 11,
    /// <summary>
    /// Values 12 through 30 form one unbroken run of members that share the ProgrammingDetail
    /// prefix.
    /// </summary>
    ProgrammingDetailLockProgramming      = 12,
    ProgrammingDetailLockBlocklist        = 13,
    ProgrammingDetailKeyProgramming       = 14,
    ProgrammingDetailKeyTimeLimit         = 15,
    ProgrammingDetailKeyFactoryState      = 16,
    ProgrammingDetailTimeProgramming      = 17,
    ProgrammingDetailLockFactoryState     = 18,
    ProgrammingDetailLockLogRead          = 19,
    ProgrammingDetailStatisticsLogRead    = 20,
    ProgrammingDetailAdminFobIdSet        = 21,
    ProgrammingDetailLockDST              = 22,
    ProgrammingDetailLockStatusRequest    = 23,
    ProgrammingDetailBlocklistFromKey     = 24,
    ProgrammingDetailSingleLog            = 25,
    ProgrammingDetailKeyLog               = 26,
    ProgrammingDetailKeyStatus            = 27,
    ProgrammingDetailKeyOnionPacket       = 28,
    ProgrammingDetailRelayLockProgramming = 29,
    ProgrammingDetailReadErrorLog         = 30,
    /// <summary>
    /// Values 31 to 35 continue the numbering directly after the ProgrammingDetail run.
    /// </summary>
    RelayOnDirectControl                  = 31,
    CalendarUpdated                       = 32,
    AccessCodeControl                     = 33,
    AccessCodeControlDenied               = 34,
    CodeAccessKeyDenied                   = 35,

    /// <summary>
    /// Unknown sits one past the last named value. To keep the numbering unbroken, a new member
    /// needs Unknown moved to the next number.
    /// </summary>
    Unknown = 36
}
