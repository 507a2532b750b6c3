/// <summary>
/// The key UserKeyOrchestrator groups role grants by: grants with equal start, end and time zone
/// share one assignment call. Written for that caller, which uses it but did not declare it.
/// </summary>
public sealed record ValidityKey<TFrom, TTo, TZone>(TFrom ValidFrom, TTo ValidTo, TZone TimeZone);
