/*
 * Keeps five separate lists, three of group keys, one of combined shares and one of identified
 * items, each starting empty and exposed through a getter and setter pair.
 */
using System.Collections.Generic;
using JaldaTra.Application.Shares;

/// <summary>
/// Holds lists of key groups, shares and identified items.
/// </summary>
public class RecordBuckets
{
    private List<GroupKey> _entries = [];
    private List<GroupKey> _backups = [];
    private List<GroupKey> _pending = [];
    private List<CombinedShare> _completed = [];
    private List<IIdentifiedItem> _archived = [];

    /// <summary>
    /// Returns the stored list itself rather than a copy, so a caller that adds or removes items
    /// changes this bucket's contents directly.
    /// </summary>
    public List<GroupKey> GetEntries() => _entries;

    /// <summary>
    /// Stores the given reference as is; passing null makes later GetEntries calls return null.
    /// </summary>
    public void SetEntries(List<GroupKey> value) => _entries = value;

    public List<GroupKey> GetBackups() => _backups;

    public void SetBackups(List<GroupKey> value) => _backups = value;

    public List<GroupKey> GetPending() => _pending;

    public void SetPending(List<GroupKey> value) => _pending = value;

    public List<CombinedShare> GetCompleted() => _completed;

    public void SetCompleted(List<CombinedShare> value) => _completed = value;

    public List<IIdentifiedItem> GetArchived() => _archived;

    public void SetArchived(List<IIdentifiedItem> value) => _archived = value;
}
