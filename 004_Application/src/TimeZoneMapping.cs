/// <summary>
/// Immutable, value-equal record pairing an Iana name string with a TimeZoneInfo.
/// </summary>
public record TimeZoneMapping(string Iana, TimeZoneInfo WindowsZone);
