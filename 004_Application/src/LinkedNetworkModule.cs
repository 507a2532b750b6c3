/// <summary>
/// Pairs a network module's identifier with its name, compared by value.
/// </summary>
public record LinkedNetworkModule(Guid Id, string Name);
