public class NetworkSettings
{
    /// <summary>
    /// Strings start empty rather than null; both flags start false.
    /// </summary>
    public string Code { get; set; } = string.Empty;
    public string Key { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;
    public bool IsLocked { get; set; }
    public bool IsReady { get; set; }
}
