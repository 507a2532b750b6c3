/// <summary>
/// Two values of one type side by side, as the change sets pair a new item with its earlier
/// version (First = new, Second = earlier). Written for the first commit's callers, which use it
/// but did not declare it.
/// </summary>
public sealed record Pair<T>(T First, T Second);
