/// <summary>
/// Values run 0 to 3 without gaps, so default(DisplayMode) is Mode0.
/// </summary>
public enum DisplayMode
{
    Mode0 = 0,
    Mode1 = 1,
    Mode2 = 2,
    Mode3 = 3,
}
