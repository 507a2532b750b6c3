/*
 * Keeps Record2 items in an untyped ArrayList subclass; each item extends EntityBase with a
 * number, a timestamp and a label. AddRecord builds and appends a record, while Copy and
 * FilterByLabel walk the list and return new lists that share the same record objects. A record's
 * id, title and the label it is built with are stored through EntityBase, and the filter reads
 * that label back through the base type.
 */
using System;
using System.Collections;

/// <summary>
/// Represents a collection of <see cref="Record2"/> objects.
/// </summary>
public class RecordList : System.Collections.ArrayList
{
    [NonSerialized]
    internal string runtimeTag;

    /// <summary>
    /// Returns the new record so the caller can keep editing it once it is in the list.
    /// </summary>
    public Record2 AddRecord(int id, string title, int number, System.DateTime timestamp, string label)
    {
        Record2 record;
        record = new Record2(id, title, number, timestamp, label);
        this.Add(record);
        return record;
    }

    /// <summary>
    /// Creates a shallow copy of the current <see cref="RecordList"/> object.
    /// </summary>
    /// <returns>A new <see cref="RecordList"/> holding the same records.</returns>
    public RecordList Copy()
    {
        RecordList result;
        System.Collections.IEnumerator enumerator;
        Record2 record;
        System.IDisposable disposable;

        result = new RecordList();
        enumerator = this.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                record = (Record2)enumerator.Current;
                // Only references are copied, so both lists point at the same Record2 objects.
                result.Add(record);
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

    /// <summary>
    /// Returns the records with the given label in a new <see cref="RecordList"/> object.
    /// </summary> 
    public RecordList FilterByLabel(string label)
    {
        Record2 record;
        RecordList result;
        System.Collections.IEnumerator enumerator;
        System.IDisposable disposable;

        result = new RecordList();
        enumerator = this.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                record = (Record2)enumerator.Current;
                // The cast makes this call reach EntityBase's GetLabel instead of the GetLabel
                // that Record2 declares, so it reads the value the constructor passed to
                // base.SetLabel. The comparison is ordinal and case-sensitive. A stored item that
                // is not a Record2 throws an InvalidCastException at the preceding cast.
                if (((EntityBase)record).GetLabel() == label)
                {
                    result.Add(record);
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

public class Record2 : EntityBase
{
    int number;

    System.DateTime timestamp;

    string label;

    [NonSerialized]
    internal string runtimeNote;

    /// <summary>
    /// SetTitle is not declared in Record2, so it comes from EntityBase along with SetId.
    /// </summary>
    public Record2(int id, string title, int number, System.DateTime timestamp, string label)
    {
        base.SetId(id);
        SetTitle(title);
        SetNumber(number);
        SetTimestamp(timestamp);
        base.SetLabel(label);
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    public System.DateTime GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(System.DateTime value)
    {
        timestamp = value;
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
