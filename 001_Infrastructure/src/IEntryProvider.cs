/// <summary>
/// Tells whether a programming transition is running; implemented by EntryCoordinator.
/// </summary>
public interface IEntryProvider
{
    bool IsActive();
}
