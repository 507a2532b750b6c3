/// <summary>
/// A share with one of its ids, as AccessFilteredProvider flattens shares into share ids. Written
/// for that class, which uses it but did not declare it.
/// </summary>
public sealed record ShareIdentity<TShare, TId>(TShare Share, TId Id);
