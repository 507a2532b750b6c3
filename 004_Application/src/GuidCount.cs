/// <summary>
/// Holds a Guid and a count; CountGroups tallies each distinct Guid's occurrences and returns them
/// ordered from most to least frequent.
/// </summary>
public class GuidCount(Guid id, int count)
{
    private readonly Guid _id = id;
    private readonly int _count = count;

    public Guid Id => _id;

    public int Count => _count;

    public static List<GuidCount> CountGroups(IEnumerable<Guid> group)
    {
        return group.GroupBy(x => x)
            .Select(tally => new GuidCount(tally.Key, tally.Count()))
            .OrderByDescending(tally => tally.Count)
            .ToList();
    }
}
