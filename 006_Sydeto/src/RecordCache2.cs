using System.Collections.Generic;

/// <summary>
/// EventHub's cache: RecordCache's lists of the hub's devices, and beside them the key each reader
/// holds, as the hub's key events report it (FindExact). The lookups answer 0 where nothing is
/// known.
/// </summary>
public class RecordCache2 : RecordCache
{
    // Reader id, then the key number, kind and flag of the last key that arrived at it.
    private readonly Dictionary<int, int[]> keysAtReaders = new Dictionary<int, int[]>();

    /// <summary>
    /// A key number of -1 (a key left the reader) forgets the reader's key.
    /// </summary>
    public void FindExact(int readerId, int keyNumber, int kind, bool flag)
    {
        lock (keysAtReaders)
        {
            if (keyNumber == -1)
            {
                keysAtReaders.Remove(readerId);
                return;
            }
            keysAtReaders[readerId] = new int[] { keyNumber, kind, flag ? 1 : 0 };
        }
    }

    /// <summary>
    /// The key number at a reader.
    /// </summary>
    public int CountTagsByName(int readerId)
    {
        lock (keysAtReaders)
        {
            int[] key;
            return keysAtReaders.TryGetValue(readerId, out key) ? key[0] : 0;
        }
    }

    /// <summary>
    /// The reader that holds a key number.
    /// </summary>
    public int CountTagsByTag(int keyNumber)
    {
        lock (keysAtReaders)
        {
            foreach (KeyValuePair<int, int[]> reader in keysAtReaders)
            {
                if (reader.Value[0] == keyNumber)
                {
                    return reader.Key;
                }
            }
            return 0;
        }
    }
}
