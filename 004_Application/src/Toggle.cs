/// <summary>
/// Two-state switch, with Off stored as 0 and On as 1.
/// </summary>
public enum Toggle {
    Off = 0,
    On = 1
}
