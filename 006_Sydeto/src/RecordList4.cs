/*
 * Keeps SessionConfig records in an untyped ArrayList and offers linear-scan queries over them.
 * AddRecord builds and appends a record. The filter methods return a new RecordList4 holding the
 * matches in list order, and the lookups return one field of the first match. SyncValues updates
 * records in place by linking them to one another. Each read casts elements to SessionConfig, so
 * any other object added through the inherited ArrayList methods makes these scans throw
 * InvalidCastException.
 */
using System;
using System.Collections;

public class RecordList4 : System.Collections.ArrayList {
    /// <summary>
    /// Formatters that honour NonSerialized skip this label, so it comes back null after such a
    /// round trip.
    /// </summary>
    [System.NonSerialized]
    internal string Label;

    /// <summary>
    /// The seven arguments go to the constructor in the same order, and the new record is returned
    /// so callers can keep working with it.
    /// </summary>
    public SessionConfig AddRecord(int value1, int value2, int value3, int value4, int value5, int value6, string name) {
        SessionConfig record;
        record = new SessionConfig(value1, value2, value3, value4, value5, value6, name);
        this.Add(record);
        return record;
    }

    /// <summary>
    /// Builds a new list with the same elements in the same order. Label is not carried over.
    /// </summary>
    public RecordList4 Copy() {
        RecordList4 result;
        result = new RecordList4();
        System.Collections.IEnumerator enumerator = this.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                SessionConfig record = ((SessionConfig)(enumerator.Current));
                result.Add(record);
            }
        }
        finally {
            // This mirrors what foreach does: the enumerator is disposed only if it is disposable,
            // and the same pattern appears in every scan below.
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Matches on Host, not on any field called name, using ordinal string equality. A null
    /// argument matches only records whose Host is null.
    /// </summary>
    public RecordList4 WhereNameIs(string name) {
        SessionConfig record = default(SessionConfig);
        RecordList4 result;
        result = new RecordList4();
        System.Collections.IEnumerator enumerator = this.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                record = ((SessionConfig)(enumerator.Current));
                if ((record.Host == name)) {
                    result.Add(record);
                }
            }
        }
        finally {
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Keeps every record whose Offset equals key, so duplicates are all returned.
    /// </summary>
    public RecordList4 FilterByKey(int key) {
        SessionConfig record = default(SessionConfig);
        RecordList4 result;
        result = new RecordList4();
        System.Collections.IEnumerator enumerator = this.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                record = ((SessionConfig)(enumerator.Current));
                if ((record.Offset == key)) {
                    result.Add(record);
                }
            }
        }
        finally {
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the Retries of the first record whose Offset equals key. It returns 0 when nothing
    /// matches, so a miss cannot be told apart from a stored 0.
    /// </summary>
    public int LookupD(int key) {
        SessionConfig record = default(SessionConfig);
        int result;
        result = 0;
        System.Collections.IEnumerator enumerator = this.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                record = ((SessionConfig)(enumerator.Current));
                if ((record.Offset == key)) {
                    result = record.Retries;
                    break;
                }
            }
        }
        finally {
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Same scan as LookupD but returns Timeout, again 0 on a miss.
    /// </summary>
    public int LookupC(int key) {
        SessionConfig record = default(SessionConfig);
        int result;
        result = 0;
        System.Collections.IEnumerator enumerator = this.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                record = ((SessionConfig)(enumerator.Current));
                if ((record.Offset == key)) {
                    result = record.Timeout;
                    break;
                }
            }
        }
        finally {
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Depth and Port must match exactly, Timeout must lie in the inclusive range [minTimeout,
    /// maxTimeout], and Retries must be strictly below maxRetries. For example, with minTimeout 10,
    /// maxTimeout 30 and maxRetries 3, a Timeout of 30 passes but a Retries of 3 does not. If
    /// minTimeout exceeds maxTimeout, the result is empty.
    /// </summary>
    public RecordList4 FilterByRanges(int depth, int maxRetries, int minTimeout, int maxTimeout, int port) {
        SessionConfig record = default(SessionConfig);
        RecordList4 result;
        result = new RecordList4();
        System.Collections.IEnumerator enumerator = this.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                record = ((SessionConfig)(enumerator.Current));
                if ((((((record.Depth == depth) 
                            && (record.Timeout >= minTimeout)) 
                            && (record.Retries < maxRetries)) 
                            && (record.Timeout <= maxTimeout)) 
                            && (record.Port == port))) {
                    result.Add(record);
                }
            }
        }
        finally {
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// Returns how many records got a new Limit. Records with no partner keep their old Limit.
    /// </summary>
    public int SyncValues() {
        SessionConfig record = default(SessionConfig);
        System.Collections.IEnumerator inner = default(System.Collections.IEnumerator);
        SessionConfig other = default(SessionConfig);
        int count;
        count = 0;
        System.Collections.IEnumerator enumerator = this.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                record = ((SessionConfig)(enumerator.Current));
                // A Height of -1 or below means the record has no link and is skipped without a
                // search.
                if ((record.Height <= -1)) {
                    continue;
                }
                // The inner scan restarts from the head of the list for each outer record, so the
                // cost grows with the square of the count. The first partner found wins, and it
                // can be the record itself.
                inner = this.GetEnumerator();
                try {
                    while (inner.MoveNext()) {
                        other = ((SessionConfig)(inner.Current));
                        if ((other.Width != record.Height)) {
                            continue;
                        }
                        // For example, if record A has Height 5 and record B is the first with
                        // Width 5 and Offset 12, then A.Limit becomes 12 and the count rises by
                        // one.
                        record.Limit = other.Offset;
                        count = (count + 1);
                        break;
                    }
                }
                finally {
                    System.IDisposable innerDisposable = (inner as System.IDisposable);
                    if (innerDisposable != null) {
                        innerDisposable.Dispose();
                    }
                }
            }
        }
        finally {
            System.IDisposable disposable = (enumerator as System.IDisposable);
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        return count;
    }
}
