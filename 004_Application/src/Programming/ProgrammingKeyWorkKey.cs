namespace JaldaTra.Application.Programming;

/// <summary>
/// The programming key of a ProgrammingKeyWork: the id the UI announces it by, in hex, and the
/// version its memory holds (0 for an empty key).
/// </summary>
public record ProgrammingKeyWorkKey(string HexIdInt, int Version);
