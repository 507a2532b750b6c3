using Sydeto.P10if;
using System;
using System.Collections;

public class RecordList3 : ArrayList {
    /// <summary>
    /// Label is excluded when the list is serialized.
    /// </summary>
    [NonSerialized]
    internal string Label;

    public Panel AddRecord(int A_0, int A_1, string A_2, int A_3, int A_4, int A_5, int A_6, string A_7) {
        Panel rbVar = new Panel(A_0, A_1, A_2, A_3, A_4, A_5, A_6, A_7);
        base.Add(rbVar);
        rbVar.Reset();
        return rbVar;
    }

    public int RefreshAndGetId(string A_0, int A_1) {
        int num = 0;
        // foreach casts each element to Panel, so any other object added through the base
        // ArrayList throws InvalidCastException.
        foreach (Panel item in this) {
            if (item.Width2 == A_1) {
                item.Reset();
                num = item.Width2;
            }
        }
        return num;
    }

    public RecordList3 CopyAll() {
        // The copy holds the same items but not Label.
        RecordList3 list = new RecordList3();
        foreach (Panel item in this) {
            list.Add(item);
        }
        return list;
    }

    public RecordList3 FilterByName(string A_0) {
        RecordList3 list = new RecordList3();
        foreach (Panel item in this) {
            // The comparison is ordinal and case-sensitive, and a null name matches only null
            // labels.
            if (item.Label == A_0) {
                list.Add(item);
            }
        }
        return list;
    }

    public RecordList3 FilterById(int A_0) {
        RecordList3 list = new RecordList3();
        foreach (Panel item in this) {
            if (item.Width2 == A_0) {
                list.Add(item);
            }
        }
        return list;
    }

    public RecordList3 NewEmptyList(string A_0) {
        return new RecordList3();
    }

    public int ReturnZero(string A_0) {
        return 0;
    }

    public int SetValueForId(int A_0, string A_1) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == A_0) {
                // Conversion runs once per matching record, and only if one matches. A non-numeric
                // string throws FormatException, an out-of-range value OverflowException, and null
                // gives 0.
                item.Capacity = Convert.ToInt32(A_1);
                num = A_0;
            }
        }
        return num;
    }

    public int ConfigureRecord(int A_0, int A_1, int A_2, bool A_3) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == A_0) {
                item.Capacity = A_1;
                item.Limit = A_2;
                item.IsHidden = A_3;
                num = A_0;
            }
        }
        return num;
    }

    public int FindIdByCode(int A_0) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Limit == A_0) {
                num = item.Width2;
            }
        }
        return num;
    }

    /// <summary>
    /// Every lookup here scans the whole list, so when several records match, the last one wins.
    /// With no match it returns 0, which callers cannot tell apart from a stored 0.
    /// </summary>
    public int GetFirstValue(int A_0) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == A_0) {
                num = item.Capacity;
            }
        }
        return num;
    }

    public int GetIdByValue(int A_0) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Capacity == A_0) {
                num = item.Width2;
            }
        }
        return num;
    }

    public int ApplyGroups(EntryList3 A_0) {
        int num = 0;
        foreach (SessionConfig item in A_0) {
            // Entries valued 0 or less are skipped, so they never overwrite a record's secondary
            // value.
            if (item.Limit > 0) {
                foreach (Panel item2 in this) {
                    if (item2.Width2 == item.Offset) {
                        item2.Position2 = item.Limit;
                    }
                }
            }
        }

        return num;
    }

    public int GetSecondaryValue(int A_0) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == A_0) {
                num = item.Position2;
            }
        }
        return num;
    }

    public int FindIdBySecondary(int A_0) {
        int result = 0;
        foreach (Panel item in this) {
            if (item.Position2 == A_0) {
                result = item.Width2;
            }
        }
        return result;
    }

    public bool ContainsId(int A_0) {
        bool result = false;
        foreach (Panel item in this) {
            if (item.Width2 == A_0) {
                result = true;
            }
        }
        return result;
    }
}
