using JaldaTra.Shared.Keys;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The key that a programming event is about: its type, its label (empty for an empty key) and the
/// name the UI announces it by.
/// </summary>
public record KeyProgrammingItem(KeyType KeyType, string? Label, string DisplayName);
