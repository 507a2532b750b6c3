/*
 * Keeps Entry2 items in an untyped ArrayList subclass; each item is a plain record of a code, a
 * title, four integer measures, a quantity and a label. AddEntry builds an item from its parts and
 * appends it. Copy and FilterByLabel each walk the list in order and return a new list that shares
 * the same item objects rather than cloning them. The inherited Add does not check types, so both
 * walks throw an InvalidCastException if a non-Entry2 object was stored.
 */
using System;
using System.Collections;

/// <summary>
/// Represents a collection of <see cref="Entry2"/> objects.
/// </summary>
public class EntryList2 : System.Collections.ArrayList
{
    /// <summary>
    /// Marked so that serialization skips it; no method here reads or writes it.
    /// </summary>
    [NonSerialized]
    internal string runtimeTag;

    /// <summary>
    /// Returns the created entry so the caller can keep changing it after it is already in the
    /// list.
    /// </summary>
    public Entry2 AddEntry(int code, string title, int width, int height, int depth, int weight, int quantity, string label)
    {
        Entry2 entry;
        entry = new Entry2(code, title, width, height, depth, weight, quantity, label);
        this.Add(entry);
        return entry;
    }

    /// <summary>
    /// Creates a shallow copy of the current <see cref="EntryList2"/> object.
    /// </summary>
    /// <returns>A new <see cref="EntryList2"/> holding the same entries.</returns>
    public EntryList2 Copy()
    {
        EntryList2 result;
        System.Collections.IEnumerator enumerator;
        Entry2 entry;
        System.IDisposable disposable;

        result = new EntryList2();
        enumerator = this.GetEnumerator();
        try
        {
            // Adding to or removing from this list while the loop runs makes MoveNext throw, as
            // with any ArrayList enumeration.
            while (enumerator.MoveNext())
            {
                entry = (Entry2)enumerator.Current;
                // The result holds the same Entry2 references, so a setter called through either
                // list shows in both.
                result.Add(entry);
            }

        }
        finally
        {
            // Disposes the enumerator only when it implements IDisposable, as a foreach loop
            // would.
            disposable = enumerator as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

        }

        return result;
    }

    /// <summary>
    /// Returns the entries with the given label in a new <see cref="EntryList2"/> object.
    /// </summary> 
    public EntryList2 FilterByLabel(string label)
    {
        Entry2 entry;
        EntryList2 result;
        System.Collections.IEnumerator enumerator;
        System.IDisposable disposable;

        result = new EntryList2();
        enumerator = this.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                entry = (Entry2)enumerator.Current;
                // String == compares by value, ordinal and case-sensitive, and a null label
                // matches only null labels. For labels "A", "B", "A" and filter "A", two entries
                // are kept. When nothing matches, the result is an empty list, never null.
                if (entry.GetLabel() == label)
                {
                    result.Add(entry);
                }

            }

        }
        finally
        {
            disposable = enumerator as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

        }

        return result;
    }
}

public class Entry2
{
    int code;

    string title;

    int width;

    int height;

    int depth;

    int weight;

    int quantity;

    string label;

    [NonSerialized]
    internal string runtimeKey;

    /// <summary>
    /// Goes through the setters, which only assign, so zero or negative measures and null strings
    /// are stored as given.
    /// </summary>
    public Entry2(int code, string title, int width, int height, int depth, int weight, int quantity, string label)
    {
        SetCode(code);
        SetTitle(title);
        SetWidth(width);
        SetHeight(height);
        SetDepth(depth);
        SetWeight(weight);
        SetQuantity(quantity);
        SetLabel(label);
    }

    /// <summary>
    /// Leaves the numeric fields at zero and the strings at null until setters are called.
    /// </summary>
    public Entry2() : base()
    {
    }

    public int GetCode()
    {
        return code;
    }

    public void SetCode(int value)
    {
        code = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int value)
    {
        width = value;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int value)
    {
        height = value;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int value)
    {
        depth = value;
    }

    public int GetWeight()
    {
        return weight;
    }

    public void SetWeight(int value)
    {
        weight = value;
    }

    public int GetQuantity()
    {
        return quantity;
    }

    public void SetQuantity(int value)
    {
        quantity = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }
}
