/*
 * Keeps Panel records in an untyped list and looks them up by their Width2 id, or by Limit,
 * Capacity or Position2 for reverse lookups. Every lookup scans the whole list, so when several
 * panels share a key the last match wins. A return of 0 means no match, which looks the same as a
 * real id or value of 0. The filter and copy methods build new lists from the same items, and
 * ApplyGroups copies limits from session entries onto matching panels.
 */
using Sydeto.P10if;
using System;
using System.Collections;

public class RecordList3 : ArrayList {
    /// <summary>
    /// Excluded from serialization, and not carried over by CopyAll or the filter methods.
    /// </summary>
    [NonSerialized]
    internal string Label;

    public Panel AddRecord(int width, int height, string title, int offset, int unusedValue, int limit, int capacity, string unusedText) {
        Panel panel = new Panel(width, height, title, offset, unusedValue, limit, capacity, unusedText);
        base.Add(panel);
        // Reset runs only after the panel is in the list.
        panel.Reset();
        return panel;
    }

    public int RefreshAndGetId(string name, int id) {
        int num = 0;
        // Each element is cast to Panel, so a non-Panel item throws InvalidCastException.
        foreach (Panel item in this) {
            if (item.Width2 == id) {
                item.Reset();
                num = item.Width2;
            }
        }
        return num;
    }

    public RecordList3 CopyAll() {
        RecordList3 list = new RecordList3();
        // The new list holds the same items without its own Label.
        foreach (Panel item in this) {
            list.Add(item);
        }
        return list;
    }

    public RecordList3 FilterByName(string label) {
        RecordList3 list = new RecordList3();
        foreach (Panel item in this) {
            if (item.Label == label) {
                list.Add(item);
            }
        }
        return list;
    }

    public RecordList3 FilterById(int id) {
        RecordList3 list = new RecordList3();
        foreach (Panel item in this) {
            if (item.Width2 == id) {
                list.Add(item);
            }
        }
        return list;
    }

    public RecordList3 NewEmptyList(string name) {
        return new RecordList3();
    }

    public int ReturnZero(string name) {
        return 0;
    }

    public int SetValueForId(int id, string value) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == id) {
                // Convert.ToInt32 returns 0 for null but throws on non-numeric text, and every
                // matching panel gets the same parsed value.
                item.Capacity = Convert.ToInt32(value);
                num = id;
            }
        }
        return num;
    }

    public int ConfigureRecord(int id, int capacity, int limit, bool hidden) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == id) {
                item.Capacity = capacity;
                item.Limit = limit;
                item.IsHidden = hidden;
                num = id;
            }
        }
        return num;
    }

    public int FindIdByCode(int code) {
        int num = 0;
        foreach (Panel item in this) {
            // Matches on Limit but returns Width2, so a code shared by panels with ids 4 and 9, in
            // that order, yields 9.
            if (item.Limit == code) {
                num = item.Width2;
            }
        }
        return num;
    }

    public int GetFirstValue(int id) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == id) {
                num = item.Capacity;
            }
        }
        return num;
    }

    public int GetIdByValue(int value) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Capacity == value) {
                num = item.Width2;
            }
        }
        return num;
    }

    public int ApplyGroups(EntryList3 entries) {
        int num = 0;
        foreach (SessionConfig item in entries) {
            // Entries with a Limit of 0 or less leave Position2 alone, so an earlier value stays.
            if (item.Limit > 0) {
                foreach (Panel item2 in this) {
                    // An entry's Offset is matched against panel ids, so Offset 5 with Limit 3
                    // sets Position2 to 3 on panel 5.
                    if (item2.Width2 == item.Offset) {
                        item2.Position2 = item.Limit;
                    }
                }
            }
        }

        return num;
    }

    public int GetSecondaryValue(int id) {
        int num = 0;
        foreach (Panel item in this) {
            if (item.Width2 == id) {
                num = item.Position2;
            }
        }
        return num;
    }

    public int FindIdBySecondary(int value) {
        int result = 0;
        foreach (Panel item in this) {
            if (item.Position2 == value) {
                result = item.Width2;
            }
        }
        return result;
    }

    public bool ContainsId(int id) {
        bool result = false;
        foreach (Panel item in this) {
            if (item.Width2 == id) {
                result = true;
            }
        }
        return result;
    }
}
