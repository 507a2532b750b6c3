/// <summary>
/// A lookup that StartupTask starts once when the container is built.
/// </summary>
public interface IInitializable
{
    Task<string?> LocateAsync();
}
