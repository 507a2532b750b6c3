/*
 * Holds the data for one source of locks: its name, type, identifier, the lock strings and who
 * shared it. All values come from the constructor, and all but the identifier can be replaced
 * later through plain setters. The class itself raises no change notifications, so a view bound to
 * it only sees updates that the Locks collection reports for its own items.
 */
using System;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.Users;

public class LocksBySourceViewModel
{
    private string _sharedBy;
    private string _sourceName;
    private string _sourceType;
    /// <summary>
    /// Set once in the constructor and exposed only through the get-only SourceId, so a source's
    /// identity cannot change after creation.
    /// </summary>
    private readonly Guid _sourceId;
    private ObservableCollection<string> _locks;

    /// <summary>
    /// When no sharer is given, sharedBy is an empty string rather than null. The locks argument is
    /// stored by reference, so any later adds or removes the caller makes on that collection show
    /// up here.
    /// </summary>
    public LocksBySourceViewModel(string sourceName,
                                  string sourceType,
                                  Guid sourceId,
                                  ObservableCollection<string> locks,
                                  string sharedBy = "")
    {
        SourceName = sourceName;
        SourceType = sourceType;
        _sourceId = sourceId;
        Locks = locks;
        SharedBy = sharedBy;
    }

    public string SharedBy
    {
        get => _sharedBy;
        set => _sharedBy = value;
    }

    public string SourceName
    {
        get => _sourceName;
        set => _sourceName = value;
    }

    public string SourceType
    {
        get => _sourceType;
        set => _sourceType = value;
    }

    public Guid SourceId => _sourceId;

    public ObservableCollection<string> Locks
    {
        get => _locks;
        set => _locks = value;
    }
}
