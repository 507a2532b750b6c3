/// <summary>
/// Keeps four parsed collections (records, label entries, devices in SecondaryIndex, page entries)
/// plus a parallel ArrayList of Record objects, all filled from hex-encoded message strings.
/// RemoveItem reads the two-character message type and, for type 02, a sub-type at characters
/// 22–23. It clears the matching collections, skips the 24-character header and cuts the rest into
/// fixed-width chunks for the private Parse methods. Device rows and label imports take values
/// looked up in records, so they depend on records parsed earlier. Mutating calls lock syncRoot,
/// and the Get methods return each collection's Copy or Snapshot result.
/// </summary>
public class RecordCache : System.IDisposable, IRecordStore
{
    private RecordList4 records;

    private EntryList4 labelEntries;

    public DeviceList SecondaryIndex;

    private PageEntryList pageEntries;

    public System.Collections.ArrayList Entries = new System.Collections.ArrayList();

    /// <summary>
    /// Lock object for every mutating method; CountMatches, the Check methods and the Get methods
    /// read without taking it.
    /// </summary>
    private DisposableResource syncRoot = new DisposableResource();

    /// <summary>
    /// Set by DisposeManaged so the collection references are released only once.
    /// </summary>
    private bool disposed;

    [System.NonSerialized]
    internal string name;

    public RecordCache()
    {
        records = new RecordList4();
        SecondaryIndex = new DeviceList();
        labelEntries = new EntryList4();
        pageEntries = new PageEntryList();
    }

    public void ClearAll()
    {
        // Clears every collection under one lock, so a concurrent parse never sees a partly
        // cleared cache.
        lock (syncRoot)
        {
            records.Clear();
            SecondaryIndex.Clear();
            pageEntries.Clear();
            Entries.Clear();
            labelEntries.Clear();
        }

    }

    public void RemoveItem(string data)
    {
        lock (syncRoot)
        {
            // Types 01 and 04 both rebuild the record list. Input shorter than 2 characters, or
            // shorter than 24 in any branch that reaches the header skip, makes Substring throw
            // ArgumentOutOfRangeException.
            if (data.Substring(0, 2).ToUpper().CompareTo("01") == 0 || data.Substring(0, 2).ToUpper().CompareTo("04") == 0)
            {
                records.Clear();
                // Each record is 18 characters, and a trailing chunk shorter than that is dropped:
                // a 40-character payload yields two records and discards 4 characters.
                data = data.Substring(24);
                while (data.Length >= 18)
                {
                    ParseRecord(data.Substring(0, 18));
                    data = data.Substring(18);
                }

                // Runs once after the whole batch has been added, not per record.
                records.SyncValues();
            }
            else if (data.Substring(0, 2).ToUpper().CompareTo("02") == 0)
            {
                // Sub-type 00 updates the existing devices, 02 clears SecondaryIndex and adds
                // devices anew, and 01 loads label entries; any other sub-type changes nothing.
                if (data.Substring(22, 2).ToUpper().CompareTo("00") == 0)
                {
                    pageEntries.Clear();
                    Entries.Clear();
                    data = data.Substring(24);
                    // Each device block is 70 characters: a 16-character device header followed by
                    // exactly three 18-character slots (16 + 3 × 18 = 70).
                    while (data.Length >= 70)
                    {
                        string slots = data.Substring(16, 54);
                        ParseDeviceUpdate(data.Substring(0, 70));
                        while (slots.Length >= 18)
                        {
                            // A slot whose six-character id is all zeros is treated as empty and
                            // skipped, so page entries and Entries get no row for it.
                            if (slots.Substring(0, 6) != "000000")
                            {
                                ParseSlot(slots.Substring(0, 18));
                            }

                            slots = slots.Substring(18);
                        }

                        data = data.Substring(70);
                    }
                }
                else if (data.Substring(22, 2).ToUpper().CompareTo("02") == 0)
                {
                    // Unlike the 00 branch, this one clears the device list first, so
                    // ParseNewDevice adds every device rather than updating it.
                    SecondaryIndex.Clear();
                    pageEntries.Clear();
                    Entries.Clear();
                    data = data.Substring(24);
                    while (data.Length >= 70)
                    {
                        string slots = data.Substring(16, 54);
                        ParseNewDevice(data.Substring(0, 70));
                        while (slots.Length >= 18)
                        {
                            if (slots.Substring(0, 6) != "000000")
                            {
                                ParseSlot(slots.Substring(0, 18));
                            }

                            slots = slots.Substring(18);
                        }

                        data = data.Substring(70);
                    }
                }
                else if (data.Substring(22, 2).ToUpper().CompareTo("01") == 0)
                {
                    labelEntries.Clear();
                    data = data.Substring(24);
                    // Label entries are 30 characters each; ImportRows afterwards matches the
                    // whole new set against the current records.
                    while (data.Length >= 30)
                    {
                        ParseEntry(data.Substring(0, 30));
                        data = data.Substring(30);
                    }

                    labelEntries.ImportRows(records);
                }
            }
        }
    }

    public void RenameItem(string data, int value)
    {
        lock (syncRoot)
        {
            SecondaryIndex.ImportRecord(data, value);
        }

    }

    public int CountMatches(int first, int second, int third, int fourth, int fifth)
    {
        // Filters the record list without taking the lock.
        return records.FilterByRanges(first, second, third, fourth, fifth).Count;
    }

    public int CountItems(string label)
    {
        int num = 0;
        lock (syncRoot)
        {
            // A result of 0 from the label entries is the signal to try the device list instead.
            num = labelEntries.GetIdByLabel(label);
            if (num == 0)
            {
                num = SecondaryIndex.FindIdByName(label);
            }
        }

        return num;
    }

    public int FindItem(int id, string label)
    {
        int num = default;
        lock (syncRoot)
        {
            // Same fallback pattern: the label entries are tried first, and the device list only
            // when that returns 0.
            num = labelEntries.SetLabelById(id, label);
            if (num == 0)
            {
                num = SecondaryIndex.RenameById(id, label);
            }
        }

        return num;
    }

    public int FindPrimaryIndex(int id, bool state)
    {
        int num = default;
        lock (syncRoot)
        {
            // When SetRelayState returns 0, the same call is made once more and its result is
            // returned.
            num = SecondaryIndex.SetRelayState(id, state);
            if (num == 0)
            {
                num = SecondaryIndex.SetRelayState(id, state);
            }
        }

        return num;
    }

    public int FindSecondaryIndex(int id, bool state)
    {
        int num = default;
        lock (syncRoot)
        {
            // Same pattern for input state: one repeat of SetInputState when the first call
            // returns 0.
            num = SecondaryIndex.SetInputState(id, state);
            if (num == 0)
            {
                num = SecondaryIndex.SetInputState(id, state);
            }
        }

        return num;
    }

    public ValueErrorScope<bool> CheckPrimaryItem(int id, int index)
    {
        // Reads straight from the device list without the lock; the scope object carries either
        // the state or an error.
        return SecondaryIndex.ReadRelayState(id, index);
    }

    public ValueErrorScope<bool> CheckSecondaryItem(int id, int index)
    {
        return SecondaryIndex.ReadInputState(id, index);
    }

    public RecordList4 GetIndex()
    {
        return records.Copy();
    }

    public PageEntryList GetStream()
    {
        return pageEntries.CopyEntries();
    }

    public DeviceList GetReader()
    {
        return SecondaryIndex.Snapshot();
    }

    public EntryList4 GetWriter()
    {
        return labelEntries.CopyAll();
    }

    public void CopyItem(string source, string itemName)
    {
        lock (syncRoot)
        {
            // Removes entries matching itemName from the four lists; the Entries ArrayList is left
            // as it is.
            foreach (SessionConfig current in records.WhereNameIs(itemName))
            {
                records.Remove(current);
            }

            foreach (PageEntry current2 in pageEntries.FilterByName(itemName))
            {
                pageEntries.Remove(current2);
            }

            foreach (FlagRegister current3 in SecondaryIndex.FilterByName(itemName))
            {
                SecondaryIndex.Remove(current3);
            }

            foreach (PageDescriptor current4 in labelEntries.FilterByName(itemName))
            {
                labelEntries.Remove(current4);
            }
        }

    }

    private void ParseSlot(string data)
    {
        // Slot layout in hex: id 0–5, kind 6–7, group 8–9, flags 10–11, value 12–17. For example,
        // "00002A0103800000FF" gives id 42, kind 1, group 3, flags 128, value 255.
        pageEntries.CreateEntry(System.Convert.ToInt32(data.Substring(0, 6), 16), System.Convert.ToInt32(data.Substring(6, 2), 16), System.Convert.ToInt32(data.Substring(8, 2), 16), System.Convert.ToInt32(data.Substring(10, 2), 16), System.Convert.ToInt32(data.Substring(12, 6), 16), data);
        // Count taken before Add is the new Record's zero-based position in Entries.
        int count = Entries.Count;
        int id = System.Convert.ToInt32(data.Substring(0, 6), 16);
        System.DateTime now = System.DateTime.Now;
        int flags = System.Convert.ToInt32(data.Substring(10, 2), 16);
        int kind = System.Convert.ToInt32(data.Substring(6, 2), 16);
        int group = System.Convert.ToInt32(data.Substring(8, 2), 16);
        int value = System.Convert.ToInt32(data.Substring(12, 6), 16);
        // The last argument is true when flag bit 0x80 is set, as in the 128 of the example above.
        Record item = new Record(count, id, now, flags, kind, group, value, (flags & 128) == 128);
        Entries.Add(item);
    }

    private void ParseRecord(string data)
    {
        // Record layout in hex: 0–1, then 2–3 masked to its low three bits ("0F" becomes 7), then
        // 4–9, 10–13, 14–15 and 16–17; the raw chunk is passed along too.
        records.AddRecord(System.Convert.ToInt32(data.Substring(0, 2), 16), System.Convert.ToInt32(data.Substring(2, 2), 16) & 7, System.Convert.ToInt32(data.Substring(4, 6), 16), System.Convert.ToInt32(data.Substring(10, 4), 16), System.Convert.ToInt32(data.Substring(14, 2), 16), System.Convert.ToInt32(data.Substring(16, 2), 16), data);
    }

    private void ParseNewDevice(string data)
    {

        // Both lookups use the device id in characters 0–5. The three six-character values read at
        // 16, 34 and 52 are the ids of the block's three slots.
        int i = records.LookupD(System.Convert.ToInt32(data.Substring(0, 6), 16));
        int j = records.LookupC(System.Convert.ToInt32(data.Substring(0, 6), 16));
        SecondaryIndex.AddDevice(System.Convert.ToInt32(data.Substring(0, 6), 16), System.Convert.ToInt32(data.Substring(6, 2), 16), System.Convert.ToInt32(data.Substring(8, 2), 16), System.Convert.ToInt32(data.Substring(10, 2), 16), System.Convert.ToInt32(data.Substring(12, 2), 16), System.Convert.ToInt32(data.Substring(14, 2), 16), System.Convert.ToInt32(data.Substring(16, 6), 16), System.Convert.ToInt32(data.Substring(34, 6), 16), System.Convert.ToInt32(data.Substring(52, 6), 16), data, i, j);

    }

    private void ParseDeviceUpdate(string data)
    {

        int i = records.LookupD(System.Convert.ToInt32(data.Substring(0, 6), 16));
        int j = records.LookupC(System.Convert.ToInt32(data.Substring(0, 6), 16));
        SecondaryIndex.UpdateDevice(System.Convert.ToInt32(data.Substring(0, 6), 16), System.Convert.ToInt32(data.Substring(6, 2), 16), System.Convert.ToInt32(data.Substring(8, 2), 16), System.Convert.ToInt32(data.Substring(10, 2), 16), System.Convert.ToInt32(data.Substring(12, 2), 16), System.Convert.ToInt32(data.Substring(14, 2), 16), System.Convert.ToInt32(data.Substring(16, 6), 16), System.Convert.ToInt32(data.Substring(34, 6), 16), System.Convert.ToInt32(data.Substring(52, 6), 16), data, i, j);

    }

    private void ParseEntry(string data)
    {

        // Entry layout: hex id 0–5, hex 6–7, 16 characters of label text 8–23 kept as a string,
        // then hex 24–27 and 28–29.
        labelEntries.AddEntry(System.Convert.ToInt32(data.Substring(0, 6), 16), System.Convert.ToInt32(data.Substring(6, 2), 16), data.Substring(8, 16), System.Convert.ToInt32(data.Substring(24, 4), 16), System.Convert.ToInt32(data.Substring(28, 2), 16), data);

    }

    // Converts a hex string to a DateTime
    internal System.DateTime ParseTimestamp(string hex)
    {
        long ticks = 0L;
        System.DateTime dateTime = default(System.DateTime);
        dateTime = new System.DateTime(2007, 1, 1);
        // The hex value counts seconds after the reference date built above. "0000003C" gives 60,
        // which times 10,000,000 ticks is one minute after it. A value with the top bit set, such
        // as "FFFFFFFF", parses as a negative int and lands before the reference date.
        ticks = System.Convert.ToInt32(hex, 16);
        ticks *= 10000000L;
        ticks += dateTime.Ticks;
        return new System.DateTime(ticks);
    }

    // Converts a DateTime to a hex string
    internal string FormatTimestamp(System.DateTime time)
    {

        long num = 0L;
        long num2 = 10000000L;
        System.DateTime dateTime = default(System.DateTime);
        dateTime = new System.DateTime(2007, 1, 1);

        // Times at or before the reference date use their full tick count instead of an offset.
        if (time.Ticks > dateTime.Ticks)
        {
            num = time.Ticks - dateTime.Ticks;
        }
        else
        {
            num = time.Ticks;
        }

        // Ticks divided by 10,000,000 give whole seconds, and the int cast wraps values outside
        // the int range. Ninety seconds after the reference formats as "0000005a", in lowercase
        // hex padded to eight digits.
        num = (int)(num / num2);
        return System.Convert.ToString(num, 16).PadLeft(8, '0').Substring(0, 8);
    }

    protected virtual void DisposeManaged(bool disposing)
    {
        // Only the first call with disposing true drops the four collection references; Entries
        // and syncRoot are kept, and disposed becomes true even when disposing is false.
        if (!disposed)
        {
            if (disposing)
            {
                records = null;
                pageEntries = null;
                SecondaryIndex = null;
                labelEntries = null;
            }
        }

        disposed = true;
    }

    public void Dispose()
    {

        // Passes true so the managed collection references are released.
        DisposeManaged(true);
        System.GC.SuppressFinalize(this);
    }
}
