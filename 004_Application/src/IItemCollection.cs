/// <summary>
/// A titled group of IExecutableItem entries with visibility and selectability flags.
/// </summary>
public interface IItemCollection
{
    IEnumerable<IExecutableItem> Items { get; }
    string Title { get; }
    bool IsVisible { get; }
    bool IsSelectable { get; }
}
