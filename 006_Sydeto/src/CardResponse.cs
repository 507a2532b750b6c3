/// <summary>
/// Result codes whose values skip 0, 2, 20 and 22; default(CardResponse) is 0, which matches no
/// named member.
/// </summary>
public enum CardResponse
{
	Failed = -1,
	Succeeded = 1,
	Pending = 3,
	Cancelled = 4,
	TimedOut = 5,
	Denied = 6,
	Missing = 7,
	Invalid = 8,
	Expired = 9,
	Locked = 10,
	Busy = 11,
	Offline = 12,
	Conflict = 13,
	Unsupported = 14,
	Full = 15,
	Empty = 16,
	Stale = 17,
	Retry = 18,
	Aborted = 19,
	Skipped = 21,
	Deferred = 23
}
