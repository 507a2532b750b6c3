/// <summary>
/// Lifecycle states numbered 0 to 12 without gaps; Idle, at 0, is the default.
/// </summary>
public enum SegmentKind
{
	Idle = 0,
	Starting = 1,
	Running = 2,
	Waiting = 3,
	Pausing = 4,
	Paused = 5,
	Resuming = 6,
	Stopping = 7,
	Stopped = 8,
	Faulted = 9,
	Recovering = 10,
	Closing = 11,
	Closed = 12
}
