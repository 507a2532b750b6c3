public interface IKeyListProvider
{
    /// <summary>
    /// Keys are exposed only through INamedEntity here.
    /// </summary>
    Task<List<INamedEntity>> GetKeyList();
}
