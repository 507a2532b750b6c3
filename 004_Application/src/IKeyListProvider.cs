using JaldaTra.Application.Common;
public interface IKeyListProvider
{
    /// <summary>
    /// Keys are exposed only through IDataEntity here.
    /// </summary>
    Task<List<IDataEntity>> GetKeyList();
}
