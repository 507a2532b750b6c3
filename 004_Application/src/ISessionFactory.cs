/// <summary>
/// Opens a disposable session reader for the given path string.
/// </summary>
public interface ISessionFactory
{
    ISessionReader OpenSession(string path);
}
