/*
 * Keeps FlagRegister objects in an ArrayList and looks them up mostly by the value of Width(),
 * which serves as the device id. AddDevice builds, appends and runs a register. UpdateDevice
 * rewrites the fields of every register whose id matches, and falls back to AddDevice when none
 * does; ImportRecord fills five fields of a matching register from a hex string. SetRelayState and
 * SetInputState match an id against Capacity, Limit or Threshold to decide which flag to set,
 * while ReadRelayState and ReadInputState return a flag wrapped in a ValueErrorScope. Snapshot and
 * the two filters return new lists, and FindIdByName and RenameById work through each register's
 * Label.
 */
using System;
using System.Collections;

public class DeviceList : ArrayList
{
    /// <summary>
    /// The attribute tells runtime serialization to skip this field.
    /// </summary>
    [NonSerialized]
    internal string Label;

    public FlagRegister AddDevice(int id, int height, int depth, int offset, int stride, int length, int capacity, int limit, int threshold, string title, int priority, int weight)
    {
        FlagRegister device;
        device = new FlagRegister(id, height, depth, offset, stride, length, capacity, limit, threshold, title, priority, weight);
        // The register is added to the list before Run is called, so it stays in the list even if
        // Run throws.
        Add(device);
        device.Run();
        return device;
    }

    public int UpdateDevice(int id, int height, int depth, int offset, int stride, int length, int capacity, int limit, int threshold, string title, int priority, int weight)
    {
        int result;
        IEnumerator enumerator;
        FlagRegister device;
        result = 0;
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                // Every register whose Width equals id is updated, not just the first one.
                if (device.Width() != id)
                {
                    continue;
                }
                device.Height(height);
                device.Depth(depth);
                device.Offset(offset);
                device.Stride(stride);
                device.Length(length);
                // Flag01 is set to true on each update, while AddDevice only hands its arguments
                // to the constructor.
                device.Flag01(true);
                device.Capacity(capacity);
                device.Limit(limit);
                device.Threshold(threshold);
                device.Title(title);
                device.Priority(priority);
                device.Weight(weight);
                device.Run();
                // This holds the Width of the last matching register, which is always equal to id.
                result = device.Width();
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        // A result of 0 means no register matched, so a new one is added instead. The method still
        // returns 0 in that case.
        if (result == 0)
        {
            AddDevice(id, height, depth, offset, stride, length, capacity, limit, threshold, title, priority, weight);
        }
        return result;
    }

    public int ImportRecord(string record, int id)
    {
        FlagRegister device;
        int result;
        IEnumerator enumerator;
        result = 0;
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                if (device.Width() != id)
                {
                    continue;
                }
                // Each field comes from two hex characters, so record must have at least 10
                // characters; "0A" gives 10 and "1B" gives 27. A shorter string or a non-hex pair
                // throws, and fields set before the failing one keep their new values. No register
                // is added when none matches, and the result stays 0.
                device.Height(Convert.ToInt32(record.Substring(0, 2), 16));
                device.Depth(Convert.ToInt32(record.Substring(2, 2), 16));
                device.Offset(Convert.ToInt32(record.Substring(4, 2), 16));
                device.Stride(Convert.ToInt32(record.Substring(6, 2), 16));
                device.Length(Convert.ToInt32(record.Substring(8, 2), 16));
                device.Run();
                result = device.Width();
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return result;
    }

    public int SetRelayState(int id, bool state)
    {
        IEnumerator enumerator;
        FlagRegister device;
        int result;
        result = 0;
        // Ids of zero or below are rejected before any search, and the method returns 0.
        if (id <= 0)
        {
            return result;
        }
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                // For each register in turn, id is checked against Capacity, then Limit, then
                // Threshold. The first field that matches decides which flag is written (12, 13 or
                // 17), and break ends the search, so at most one register changes. For example, if
                // id equals the first register's Limit and the second register's Capacity, only
                // the first register's Flag13 is set.
                if (device.Capacity() == id)
                {
                    device.Flag12(state);
                    result = id;
                    break;
                }
                if (device.Limit() == id)
                {
                    device.Flag13(state);
                    result = id;
                    break;
                }
                if (device.Threshold() == id)
                {
                    device.Flag17(state);
                    result = id;
                    break;
                }
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        // The return value is id when a flag was set and 0 when nothing matched.
        return result;
    }

    public int SetInputState(int id, bool state)
    {
        IEnumerator enumerator;
        FlagRegister device;
        int result;
        result = 0;
        if (id <= 0)
        {
            return result;
        }
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                // Same lookup order and single-change rule as SetRelayState, but it writes Flag14,
                // Flag15 or Flag18.
                if (device.Capacity() == id)
                {
                    device.Flag14(state);
                    result = id;
                    break;
                }
                if (device.Limit() == id)
                {
                    device.Flag15(state);
                    result = id;
                    break;
                }
                if (device.Threshold() == id)
                {
                    device.Flag18(state);
                    result = id;
                    break;
                }
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return result;
    }

    public ValueErrorScope<bool> ReadRelayState(int id, int channel)
    {
        ValueErrorScope<bool> result;
        IEnumerator enumerator;
        FlagRegister device;
        result = new ValueErrorScope<bool>();
        // The result starts as error -1 and is reset to code 0 only when a register with this id
        // is found and channel is 0 or 1. Any other channel keeps the error. If several registers
        // match, the last one decides the value.
        result.Error.Report(-1, "Unable to read Relay state");
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                if (device.Width() != id)
                {
                    continue;
                }
                if (channel == 0)
                {
                    // Channel 0 reads Flag05 and channel 1 reads Flag06.
                    result.Value = device.Flag05();
                    result.Error.Report(0, "");
                    continue;
                }
                if (channel != 1)
                {
                    continue;
                }
                result.Value = device.Flag06();
                result.Error.Report(0, "");
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return result;
    }

    public ValueErrorScope<bool> ReadInputState(int id, int channel)
    {
        ValueErrorScope<bool> result;
        IEnumerator enumerator;
        FlagRegister device;
        result = new ValueErrorScope<bool>();
        // Starts as error -1 and is cleared the same way as in ReadRelayState.
        result.Error.Report(-1, "Unable to read Input state");
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                if (device.Width() != id)
                {
                    continue;
                }
                if (channel == 0)
                {
                    // On channel 0, Flag07 is reported only while Flag30 is true; otherwise the
                    // value is false and the read still counts as successful.
                    if (!device.Flag30())
                    {
                        result.Value = false;
                    }
                    else
                    {
                        result.Value = device.Flag07();
                    }
                    result.Error.Report(0, "");
                    continue;
                }
                if (channel != 1)
                {
                    continue;
                }
                // Channel 1 pairs Flag31 with Flag08 in the same way.
                if (!device.Flag31())
                {
                    result.Value = false;
                }
                else
                {
                    result.Value = device.Flag08();
                }
                result.Error.Report(0, "");
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return result;
    }

    public DeviceList Snapshot()
    {
        DeviceList list;
        IEnumerator enumerator;
        FlagRegister device;
        list = new DeviceList();
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                // The new list holds the registers in their current order. The Label field of this
                // list is not carried over.
                list.Add(device);
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return list;
    }

    public DeviceList FilterByName(string title)
    {
        FlagRegister device;
        DeviceList list;
        IEnumerator enumerator;
        list = new DeviceList();
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                // C# string != compares by value, so only titles that match exactly, including
                // case, are kept; a null title keeps only registers whose Title is null.
                if (device.Title() != title)
                {
                    continue;
                }
                list.Add(device);
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return list;
    }

    public DeviceList FilterById(int id)
    {
        FlagRegister device;
        DeviceList list;
        IEnumerator enumerator;
        list = new DeviceList();
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                // Returns every register with this id, which can be none, one, or more than one.
                if (device.Width() != id)
                {
                    continue;
                }
                list.Add(device);
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return list;
    }

    public int FindIdByName(string name)
    {
        FlagRegister device;
        int result;
        IEnumerator enumerator;
        result = 0;
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                // When several labels match, the last matching register's Width is returned; with
                // no match the result is 0.
                if (!(device.Label() == name))
                {
                    continue;
                }
                result = device.Width();
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return result;
    }

    public int RenameById(int id, string name)
    {
        FlagRegister device;
        int result;
        IEnumerator enumerator;
        result = 0;
        enumerator = GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                device = (FlagRegister)enumerator.Current;
                if (device.Width() != id)
                {
                    continue;
                }
                // Every register with this id is renamed. The method returns id if at least one
                // was found, otherwise 0.
                device.Label(name);
                result = id;
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        return result;
    }
}
