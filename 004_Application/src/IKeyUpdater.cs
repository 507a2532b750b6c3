/// <summary>
/// Internal asynchronous update of one key, given its Guid and a name string.
/// </summary>
internal interface IKeyUpdater
{
    Task UpdateKey(Guid keyId, string name);
}
