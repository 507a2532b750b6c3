/// <summary>
/// Status values with gaps at 1, 8, 11, 12, 16, 31, 32 and 36; casting such a number gives an
/// unnamed value whose ToString is just the digits, so (StatusCode)8 prints 8.
/// </summary>
public enum StatusCode
{
	None = 0,
	Unknown = 2,
	Ready = 3,
	Started = 4,
	Stopped = 5,
	Paused = 6,
	Resumed = 7,
	Queued = 9,
	Dequeued = 10,
	Sent = 13,
	Received = 14,
	Acknowledged = 15,
	Rejected = 17,
	Timeout = 18,
	Cancelled = 19,
	Failed = 20,
	Retried = 21,
	Skipped = 22,
	Completed = 23,
	Archived = 24,
	Restored = 25,
	Deleted = 26,
	Locked = 27,
	Unlocked = 28,
	Expired = 29,
	Renewed = 30,
	Suspended = 33,
	Activated = 34,
	Deactivated = 35,
	Validated = 37,
	Invalidated = 38,
	Synced = 39,
	Reset = 40
}
