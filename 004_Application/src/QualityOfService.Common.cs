/*
 * Base for schedule matchers over slot type T: subclasses supply matching and resolution, and each
 * instance starts with its own BlockBuilder and EntryPager.
 */
using System.Collections.Generic;
using JaldaTra.Application;

public abstract class ScheduleMatcher<T>
{
    public abstract List<TextBlock> FindMatches(T fixedSlot, T toInsert);

    public abstract IItemProvider Resolve(T fixedSlot, T toInsert);

    protected BlockBuilder Primary { get; set; } = new BlockBuilder();

    protected EntryPager Secondary { get; set; } = new EntryPager();
}
