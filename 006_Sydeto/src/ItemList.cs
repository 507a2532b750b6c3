/*
 * Builds PortBase items from text lines, picks the concrete type by line length, adds each to this
 * list, and can return a new list of the items of one kind.
 */
using System;
using System.Collections;

public class ItemList : ArrayList
{
    [NonSerialized]
    internal string sourceName;

    public PortBase CreateItem(string line)
    {
        PortBase item;
        // A 112-character line makes a KeyedItem, a 64-character line a Record64, and a line of
        // any other length a LongRecord.
        if (line.Length == Convert.ToInt32(ItemLength.Long))
        {
            item = new KeyedItem(line);
        }
        else if (line.Length == Convert.ToInt32(ItemLength.Short))
        {
            item = new Record64(line);
        }
        else
        {
            item = new LongRecord(line);
        }
        base.Add(item);
        return item;
    }

    public ItemList FilterByKind(PortBase.PortKind kind)
    {
        ItemList result = new ItemList();
        foreach (PortBase item in this)
        {
            if (item.GetKind() == kind)
            {
                result.Add(item);
            }
        }
        return result;
    }

    public enum ItemLength : int
    {
        Short = 64,
        Long = 112,
    }
}
