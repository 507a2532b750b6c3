/// <summary>
/// Four ordered severity levels, numbered upward from Low to Critical.
/// </summary>
public enum Level {
    Low = 0,
    Medium = 1,
    High = 2,
    Critical = 3
}
