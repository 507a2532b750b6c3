/*
 * Compares a previous and a current InvitationContext and reports what changed between them: keys,
 * linked records, locks, role definitions, and sender backup, pending and entry lists. The
 * comparison methods are independent set differences over the two snapshots, mostly built with
 * LINQ Except, Intersect or Contains, and they treat a null context or sender as an empty list.
 * The rendering methods write change descriptions into a TextBlock, using FormatPeriod for
 * validity periods and FindEvents-style lookups of prior entries for struck-through old values.
 * The class keeps no fields, so calls can come in any order.
 */
using System.Globalization;
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using JaldaTra.Application;
using JaldaTra.Application.Shares;

public class FobChangeCalculator : IBlocklistService {

    #region Helpers
    /// <summary>
    /// Returns the distinct Ids of default entries; the added and removed diffs below compare these
    /// Id sets rather than whole entries.
    /// </summary>
    private static IEnumerable<Guid> GetDefaultEntryIds ( IList<GroupKey> entries ) =>
        entries.Where ( entry => entry.IsDefault ).Select ( entry => entry.Id ).Distinct ();

    /// <summary>
    /// Same as GetDefaultEntryIds but yields GroupIds; only UpdateBlocklist diffs by group.
    /// </summary>
    private static IEnumerable<Guid> GetDefaultGroupIds ( IList<GroupKey> entries ) =>
        entries.Where ( entry => entry.IsDefault ).Select ( entry => entry.GroupId ).Distinct ();

    private static List<BlocklistKey> GetKeysByAction ( InvitationContext context, KeyProgramActionType action ) =>
        context.GetInvitees ().Where ( key => key.ProgramAction == action ).ToList ();

    /// <summary>
    /// A null context, a null sender or a null list all become an empty list, so a missing snapshot
    /// counts as having no backups.
    /// </summary>
    private static List<GroupKey> GetSenderBackups ( InvitationContext? context ) =>
        context?.GetSender ()?.GetBackups () ?? new List<GroupKey> ();

    private static List<GroupKey> GetSenderPending ( InvitationContext? context ) =>
        context?.GetSender ()?.GetPending () ?? new List<GroupKey> ();

    private static List<GroupKey> GetSenderEntries ( InvitationContext? context ) =>
        context?.GetSender ()?.GetEntries () ?? new List<GroupKey> ();

    private static List<RoleDefinition> GetRecordsOf ( InvitationContext? context ) =>
        context?.GetRecords () ?? new List<RoleDefinition> ();

    /// <summary>
    /// Looks in backups first and falls back to entries, both matched on GroupId, so a backup with
    /// the same group wins; a null sender yields null.
    /// </summary>
    private static GroupKey? FindPreviousEntry ( InvitationContext context, GroupKey entry ) =>
        context.GetSender ()?.GetBackups ().FirstOrDefault ( candidate => candidate.GroupId.Equals ( entry.GroupId ) )
        ?? context.GetSender ()?.GetEntries ().FirstOrDefault ( candidate => candidate.GroupId.Equals ( entry.GroupId ) );

    /// <summary>
    /// Appends the old period after a changed one, indented and struck through; a null previous
    /// entry adds nothing.
    /// </summary>
    private void AddPreviousPeriod ( TextBlock line, GroupKey? previousEntry ) {
        if ( previousEntry == null ) {
            return;
        }

        // A null or empty Description shows the NoTimeZone text instead.
        string timeZone = string.IsNullOrEmpty ( previousEntry.Description ) ? SharedStrings.NoTimeZone : previousEntry.Description;
        line.AddStyledRun ( new StyledText ( "    ", null, null, null ) );
        line.AddStyledRun ( new StyledText ( $" {FormatPeriod ( previousEntry.StartDate, previousEntry.EndDate )} ({timeZone})", null, "Strikethrough", "OnSurfaceVariantBrush" ) );
    }
    #endregion

    /// <summary>
    /// Pairs each unprogrammed current key with its previous version when the blocklist Id changed.
    /// The callers pass the edited context first, so the edited key comes first in each pair.
    /// </summary>
    public List<Pair<BlocklistKey>> GroupSubscriptions ( InvitationContext previous, InvitationContext current ) {
        // Only Draft keys from the current context are candidates for pairing.
        List<BlocklistKey> unprogrammedKeys = current.GetInvitees ().Where ( key => key.ProgrammingState == KeyProgrammingState.Draft ).ToList ();

        // Previous keys are matched to current draft keys by KeyGuid. Single throws if two draft
        // keys share a KeyGuid. Pairs whose Blocklist Id is unchanged are dropped, and the
        // previous key is placed first in each pair.
        return previous.GetInvitees ()
            .Where ( previousKey => unprogrammedKeys.Select ( key => key.KeyGuid ).Contains ( previousKey.KeyGuid ) )
            .Select ( previousKey => (PreviousKey: previousKey, CurrentKey: unprogrammedKeys.Single ( key => key.KeyGuid == previousKey.KeyGuid )) )
            .Where ( pair => pair.PreviousKey.Blocklist.Id != pair.CurrentKey.Blocklist.Id )
            .Select ( pair => new Pair<BlocklistKey> ( pair.PreviousKey, pair.CurrentKey ) )
            .ToList ();
    }

    /// <summary>
    /// Writes one ValidityPeriod item per entry; an empty collection adds nothing to the block.
    /// </summary>
    public void AddEntries ( ICollection<GroupKey> entries, TextBlock block ) {
        if ( entries.Count == 0 ) {
            return;
        }

        foreach ( GroupKey entry in entries ) {
            TextBlock item = block.AddItem ( SharedStrings.ValidityPeriod, TaskType.AddWithType, null, null, true, false, false, false, false );
            item.AddStyledRun ( StyledTextFactory.CreateMedium ( FormatPeriod ( entry.StartDate, entry.EndDate ) + " " ) );
            // Only a null Description falls back to NoTimeZone; an empty one prints as "()".
            item.AddStyledRun ( new StyledText ( "(" + (entry.Description ?? SharedStrings.NoTimeZone) + ")", null, null, null ) );
        }
    }

    public void ReplaceEntries ( ICollection<GroupKey> removedEntries, ICollection<GroupKey> changedEntries, TextBlock block, string title, InvitationContext context ) {
        if ( removedEntries.Count == 0 && changedEntries.Count == 0 ) {
            return;
        }

        // Changed entries are listed before removed ones, and GroupBy keeps first-seen order, so
        // within a group changed periods render first.
        IEnumerable<GroupKey> allEntries = changedEntries.Concat ( removedEntries );
        // Removal is tested by GroupId. A non-enabled changed entry whose GroupId appears among
        // removed entries is therefore drawn as removed.
        List<Guid> removedGroupIds = removedEntries.Select ( entry => entry.GroupId ).ToList ();

        // One Edit item per entry Id; its title comes from the first entry in the group.
        foreach ( IGrouping<Guid, GroupKey> group in allEntries.GroupBy ( entry => entry.Id ) ) {
            TextBlock item = block.AddItem ( title, TaskType.Edit, null, null, true, false, true, false, false );
            item.AddStyledRun ( new StyledText ( group.First ().Title, "medium", null, null ) );
            TextBlock line = item.AddTextItem ( SharedStrings.ValidityPeriod ?? "", null, null, true, false, false );

            // A group with one entry writes its period straight onto the ValidityPeriod line.
            // Larger groups give each entry its own sub-line.
            if ( group.Count () == 1 ) {
                GroupKey entry = group.First ();

                // Enabled entries show the period plainly, with no underline and no prior value.
                if ( entry.IsEnabled ) {
                    line.AddStyledRun ( new StyledText ( FormatPeriod ( entry.StartDate, entry.EndDate ) + " ", null, null, null ) );
                    line.AddStyledRun ( new StyledText ( "(" + entry.Description + ")", null, null, null ) );
                } else if ( removedGroupIds.Contains ( entry.GroupId ) ) {
                    line.AddTextItem ( string.Empty, null, null, true, false, false )
                        .AddStyledRun ( new StyledText ( $" {FormatPeriod ( entry.StartDate, entry.EndDate )} ({entry.Description})", null, "Strikethrough", "OnSurfaceVariantBrush" ) );
                } else {
                    // Changed entries are underlined and followed by the prior period, which is
                    // looked up by GroupId in the context.
                    line.AddStyledRun ( new StyledText ( FormatPeriod ( entry.StartDate, entry.EndDate ) + " ", "medium", "Underline", null ) );
                    line.AddStyledRun ( new StyledText ( "(" + entry.Description + ")", null, "Underline", null ) );
                    AddPreviousPeriod ( line, FindPreviousEntry ( context, entry ) );
                }

                continue;
            }

            // In a multi-entry group, enabled entries are underlined, unlike the plain text used
            // in the single-entry case.
            foreach ( GroupKey entry in group ) {
                if ( entry.IsEnabled ) {
                    line.AddTextItem ( string.Empty, null, null, true, false, false )
                        .AddStyledRun ( new StyledText ( FormatPeriod ( entry.StartDate, entry.EndDate ) + " ", "medium", "Underline", null ) )
                        .AddStyledRun ( new StyledText ( "(" + entry.Description + ")", null, null, null ) );
                } else if ( removedGroupIds.Contains ( entry.GroupId ) ) {
                    line.AddTextItem ( string.Empty, null, null, true, false, false )
                        .AddStyledRun ( new StyledText ( $" {FormatPeriod ( entry.StartDate, entry.EndDate )} ({entry.Description})", null, "Strikethrough", "OnSurfaceVariantBrush" ) );
                } else {
                    TextBlock changedLine = line.AddTextItem ( string.Empty, null, null, true, false, false )
                        .AddStyledRun ( new StyledText ( FormatPeriod ( entry.StartDate, entry.EndDate ) + " ", "medium", "Underline", null ) );
                    changedLine.AddStyledRun ( new StyledText ( "(" + entry.Description + ")", null, "Underline", null ) );
                    AddPreviousPeriod ( changedLine, FindPreviousEntry ( context, entry ) );
                }
            }
        }
    }

    /// <summary>
    /// For keys present in both contexts, collects the linked records that disappeared, one
    /// KeyGroup per key that lost at least one record.
    /// </summary>
    public IEnumerable<KeyGroup> FindEvents ( InvitationContext previous, InvitationContext current ) {
        if ( !previous.GetInvitees ().Any () ) {
            return Array.Empty<KeyGroup> ();
        }

        List<KeyGroup> result = new ();

        // Intersect uses BlocklistKey's own equality, while the partner lookup matches on KeyGuid.
        // First throws if no current key has that KeyGuid.
        foreach ( BlocklistKey previousKey in previous.GetInvitees ().Intersect ( current.GetInvitees () ) ) {
            BlocklistKey currentKey = current.GetInvitees ().First ( key => key.KeyGuid.Equals ( previousKey.KeyGuid ) );
            // Except yields distinct records that are in the previous key but not the current one.
            List<RoleAssignment> removed = previousKey.LinkedRecords.Except ( currentKey.LinkedRecords ).ToList ();

            if ( removed.Any () ) {
                result.Add ( new KeyGroup ( previousKey.KeyGuid, removed ) );
            }
        }

        return result;
    }

    /// <summary>
    /// Returns locks present in current options but not in previous ones; if either side has no
    /// options, the result is empty.
    /// </summary>
    public List<RoleAssignment> FindBlocklistItems ( InvitationContext previous, InvitationContext current ) {
        if ( current?.GetOptions () == null || previous.GetOptions () == null ) {
            return new List<RoleAssignment> ();
        }

        return current.GetOptions ().Locks.Except ( previous.GetOptions ().Locks ).ToList ();
    }

    /// <summary>
    /// Keys in current that are not in previous, by BlocklistKey equality. The result is distinct
    /// and lazily evaluated; a null current yields nothing.
    /// </summary>
    public IEnumerable<BlocklistKey> ListSubscriptions ( InvitationContext previous, InvitationContext current ) {
        if ( current != null ) {
            return current.GetInvitees ().Except ( previous.GetInvitees () );
        }

        return Array.Empty<BlocklistKey> ();
    }

    /// <summary>
    /// Mirror of FindEvents that reports linked records added to each shared key. With no previous
    /// invitees the intersection is empty, so no early return is needed.
    /// </summary>
    public IEnumerable<KeyGroup> ListEvents ( InvitationContext previous, InvitationContext current ) {
        List<KeyGroup> result = new ();

        foreach ( BlocklistKey previousKey in previous.GetInvitees ().Intersect ( current.GetInvitees () ) ) {
            List<RoleAssignment> added = current.GetInvitees ().First ( key => key.KeyGuid.Equals ( previousKey.KeyGuid ) )
                .LinkedRecords.Except ( previousKey.LinkedRecords ).ToList ();

            if ( added.Count != 0 ) {
                result.Add ( new KeyGroup ( previousKey.KeyGuid, added ) );
            }
        }

        return result;
    }

    /// <summary>
    /// Previous keys whose KeyGuid no longer appears in current. A null current returns every
    /// previous key.
    /// </summary>
    public IEnumerable<BlocklistKey> GetSubscriptions ( InvitationContext previous, InvitationContext current ) =>
        previous.GetInvitees ().Where ( key => current == null || current.GetInvitees ().All ( other => other.KeyGuid != key.KeyGuid ) );

    /// <summary>
    /// Returns locks removed between snapshots. When current has no options, the whole previous
    /// Locks list is returned as the property yields it.
    /// </summary>
    public List<RoleAssignment> FindBlocklists ( InvitationContext previous, InvitationContext current ) {
        if ( previous.GetOptions () == null ) {
            return new List<RoleAssignment> ();
        }

        if ( current?.GetOptions () == null ) {
            return previous.GetOptions ().Locks;
        }

        return previous.GetOptions ().Locks.Except ( current.GetOptions ().Locks ).ToList ();
    }

    /// <summary>
    /// Takes previous backups and entries that match no current item under GroupKeyComparer, then
    /// keeps default ones with the given Id. The pending and completed buckets are left unset.
    /// </summary>
    public RecordBuckets GetBlocklistById ( InvitationContext previous, InvitationContext current, Guid id ) {
        List<GroupKey> backups = GetSenderBackups ( previous ).Except ( GetSenderBackups ( current ), new GroupKeyComparer () )
            .Where ( entry => entry.Id == id )
            .Where ( entry => entry.IsDefault )
            .ToList ();
        List<GroupKey> entries = GetSenderEntries ( previous ).Except ( GetSenderEntries ( current ), new GroupKeyComparer () )
            .Where ( entry => entry.Id == id )
            .Where ( entry => entry.IsDefault )
            .ToList ();

        RecordBuckets buckets = new RecordBuckets ();
        buckets.SetBackups ( backups );
        buckets.SetEntries ( entries );
        return buckets;
    }

    /// <summary>
    /// Role definitions whose RoleId exists only in previous. The query is lazy and re-reads both
    /// contexts each time it is enumerated.
    /// </summary>
    public IEnumerable<RoleDefinition> SearchEntries ( InvitationContext previous, InvitationContext current ) {
        IEnumerable<Guid> currentIds = GetRecordsOf ( current ).Select ( record => record.RoleId );
        IEnumerable<Guid> previousIds = GetRecordsOf ( previous ).Select ( record => record.RoleId );
        IEnumerable<Guid> removedIds = previousIds.Except ( currentIds );

        return GetRecordsOf ( previous ).Where ( record => removedIds.Contains ( record.RoleId ) );
    }

    /// <summary>
    /// These three methods select keys by program action: Program, Unblock and ProgramOta
    /// respectively.
    /// </summary>
    public ICollection<BlocklistKey> GetAllSubscriptions ( InvitationContext context ) =>
        GetKeysByAction ( context, KeyProgramActionType.Program );

    public ICollection<BlocklistKey> GetPendingSubscriptions ( InvitationContext context ) =>
        GetKeysByAction ( context, KeyProgramActionType.Unblock );

    public ICollection<BlocklistKey> GetActiveSubscriptions ( InvitationContext context ) =>
        GetKeysByAction ( context, KeyProgramActionType.ProgramOta );

    /// <summary>
    /// For each list, finds Ids that are default in current but not in previous, then returns every
    /// current entry carrying those Ids, including non-default ones. Example: current {A default, A
    /// non-default, B default} and previous {B default} give added Ids {A}, so both A entries are
    /// returned.
    /// </summary>
    public RecordBuckets GetBlocklist ( InvitationContext previous, InvitationContext current ) {
        IEnumerable<Guid> addedBackupIds = GetDefaultEntryIds ( GetSenderBackups ( current ) ).Except ( GetDefaultEntryIds ( GetSenderBackups ( previous ) ) );
        IEnumerable<GroupKey> addedBackups = GetSenderBackups ( current ).Where ( entry => addedBackupIds.Contains ( entry.Id ) );

        IEnumerable<Guid> addedPendingIds = GetDefaultEntryIds ( GetSenderPending ( current ) ).Except ( GetDefaultEntryIds ( GetSenderPending ( previous ) ) );
        IEnumerable<GroupKey> addedPending = GetSenderPending ( current ).Where ( entry => addedPendingIds.Contains ( entry.Id ) );

        IEnumerable<Guid> addedEntryIds = GetDefaultEntryIds ( GetSenderEntries ( current ) ).Except ( GetDefaultEntryIds ( GetSenderEntries ( previous ) ) );
        IEnumerable<GroupKey> addedEntries = GetSenderEntries ( current ).Where ( entry => addedEntryIds.Contains ( entry.Id ) );

        RecordBuckets buckets = new RecordBuckets ();
        buckets.SetBackups ( addedBackups.ToList () );
        buckets.SetPending ( addedPending.ToList () );
        buckets.SetEntries ( addedEntries.ToList () );
        // Completed shares are copied from the previous sender, not diffed.
        buckets.SetCompleted ( previous.GetSender ()?.GetCompleted () ?? new List<CombinedShare> () );
        return buckets;
    }

    /// <summary>
    /// Role definitions whose RoleId exists only in current; this is the counterpart of
    /// SearchEntries.
    /// </summary>
    public IEnumerable<RoleDefinition> GetEntries ( InvitationContext previous, InvitationContext current ) {
        IEnumerable<Guid> currentIds = GetRecordsOf ( current ).Select ( record => record.RoleId );
        IEnumerable<Guid> previousIds = GetRecordsOf ( previous ).Select ( record => record.RoleId );
        IEnumerable<Guid> addedIds = currentIds.Except ( previousIds );

        return GetRecordsOf ( current ).Where ( record => addedIds.Contains ( record.RoleId ) );
    }

    /// <summary>
    /// Default Ids present in previous but gone from current. Removed backups go to UserRoles and
    /// removed entries to AdministratorRoles; pending entries are not considered.
    /// </summary>
    public UserAndAdminRoles GetRule ( InvitationContext previous, InvitationContext current ) {
        IEnumerable<Guid> removedBackupIds = GetDefaultEntryIds ( GetSenderBackups ( previous ) ).Except ( GetDefaultEntryIds ( GetSenderBackups ( current ) ) );
        List<GroupKey> removedBackups = GetSenderBackups ( previous ).Where ( entry => removedBackupIds.Contains ( entry.Id ) ).ToList ();

        IEnumerable<Guid> removedEntryIds = GetDefaultEntryIds ( GetSenderEntries ( previous ) ).Except ( GetDefaultEntryIds ( GetSenderEntries ( current ) ) );
        List<GroupKey> removedEntries = GetSenderEntries ( previous ).Where ( entry => removedEntryIds.Contains ( entry.Id ) ).ToList ();

        return new UserAndAdminRoles {
            UserRoles = removedBackups,
            AdministratorRoles = removedEntries
        };
    }

    /// <summary>
    /// Previous items with no GroupKeyComparer match in current, so changed entries are included as
    /// well as removed ones. Items whose Id is in excluded are skipped, which drops anything the
    /// excluded roles already cover; only defaults remain.
    /// </summary>
    public UserAndAdminRoles UpdateRule ( InvitationContext previous, InvitationContext current, UserAndAdminRoles excluded ) {
        List<GroupKey> backups = GetSenderBackups ( previous ).Except ( GetSenderBackups ( current ), new GroupKeyComparer () )
            .Where ( entry => !excluded.UserRoles.Select ( excludedEntry => excludedEntry.Id ).Contains ( entry.Id ) )
            .Where ( entry => entry.IsDefault )
            .ToList ();
        List<GroupKey> entries = GetSenderEntries ( previous ).Except ( GetSenderEntries ( current ), new GroupKeyComparer () )
            .Where ( entry => !excluded.AdministratorRoles.Select ( excludedEntry => excludedEntry.Id ).Contains ( entry.Id ) )
            .Where ( entry => entry.IsDefault )
            .ToList ();

        return new UserAndAdminRoles {
            UserRoles = backups,
            AdministratorRoles = entries
        };
    }

    /// <summary>
    /// Groups that became default in current, minus those default in previous and those default in
    /// existing. All current items in the remaining groups are returned. Example: current default
    /// groups {G1, G2}, previous {G1} and existing {} leave {G2}, so every current item in G2 is
    /// returned.
    /// </summary>
    public RecordBuckets UpdateBlocklist ( InvitationContext previous, InvitationContext current, RecordBuckets existing ) {
        IEnumerable<Guid> backupGroupIds = GetDefaultGroupIds ( GetSenderBackups ( current ) )
            .Except ( GetDefaultGroupIds ( GetSenderBackups ( previous ) ) )
            .Except ( GetDefaultGroupIds ( existing.GetBackups () ) );
        List<GroupKey> backups = GetSenderBackups ( current ).Where ( entry => backupGroupIds.Contains ( entry.GroupId ) ).ToList ();

        IEnumerable<Guid> entryGroupIds = GetDefaultGroupIds ( GetSenderEntries ( current ) )
            .Except ( GetDefaultGroupIds ( GetSenderEntries ( previous ) ) )
            .Except ( GetDefaultGroupIds ( existing.GetEntries () ) );
        List<GroupKey> entries = GetSenderEntries ( current ).Where ( entry => entryGroupIds.Contains ( entry.GroupId ) ).ToList ();

        RecordBuckets buckets = new RecordBuckets ();
        buckets.SetBackups ( backups );
        buckets.SetEntries ( entries );
        return buckets;
    }

    /// <summary>
    /// Formats a period as "from - to" using the current culture's short date. A null start shows
    /// Instantly and a null end shows Indefinitely.
    /// </summary>
    public string FormatPeriod ( DateTime? from, DateTime? to ) {
        // A 12-hour clock with AM/PM is used when the culture's short time pattern contains "tt";
        // otherwise a 24-hour clock is used.
        string timeFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains ( "tt" ) ? "h:mm tt" : "HH:mm";

        string fromText = from.HasValue
            ? $"{from.Value.ToString ( "d", CultureInfo.CurrentCulture )} {SharedStrings.AtBetweenDateAndTime} {from.Value.ToString ( timeFormat, CultureInfo.CurrentCulture )}"
            : SharedStrings.Instantly;

        string toText = to.HasValue
            ? $"{to.Value.ToString ( "d", CultureInfo.CurrentCulture )} {SharedStrings.AtBetweenDateAndTime} {to.Value.ToString ( timeFormat, CultureInfo.CurrentCulture )}"
            : SharedStrings.Indefinitely;

        return fromText + " - " + toText;
    }

    /// <summary>
    /// Returns the greatest Guid by Guid ordering; grouping only removes duplicates. An empty input
    /// gives Guid.Empty.
    /// </summary>
    public Guid MergeIds ( IEnumerable<Guid> ids ) =>
        ids.GroupBy ( id => id )
            .OrderByDescending ( group => group.Key )
            .Select ( group => group.Key )
            .FirstOrDefault ();

    /// <summary>
    /// Returns false when the dates are equal, including both null. Otherwise it adds an Add,
    /// Delete or Edit item, with the new and old short dates as labeled text, and returns true.
    /// </summary>
    public bool IsWithinPeriod ( TextBlock block, DateTime? newDate, DateTime? oldDate, string title ) {
        if ( newDate == oldDate ) {
            return false;
        }

        if ( !oldDate.HasValue ) {
            block.AddItem ( title, TaskType.Add, null, null, true, false, true, false, false )
                .AddLabeledText ( newDate!.Value.ToShortDateString (), string.Empty, null );
            return true;
        }

        if ( !newDate.HasValue ) {
            block.AddItem ( title, TaskType.Delete, null, null, true, false, true, false, false )
                .AddLabeledText ( string.Empty, oldDate.Value.ToShortDateString (), null );
            return true;
        }

        block.AddItem ( title, TaskType.Edit, null, null, true, false, true, false, false )
            .AddLabeledText ( newDate.Value.ToShortDateString (), oldDate.Value.ToShortDateString (), null );
        return true;
    }

    /// <summary>
    /// Same Add, Delete or Edit logic as IsWithinPeriod for strings. Values are compared
    /// case-insensitively with the invariant culture, so "abc" against "ABC" reports no change.
    /// </summary>
    public bool IsDuplicate ( TextBlock block, string newValue, string oldValue, string title ) {
        if ( newValue.Equals ( oldValue, StringComparison.InvariantCultureIgnoreCase ) ) {
            return false;
        }

        // Both-empty input has already returned false, unless one side is null and the other
        // empty, which reaches this branch.
        if ( string.IsNullOrEmpty ( oldValue ) ) {
            block.AddItem ( title, TaskType.Add, null, null, true, false, true, false, false )
                .AddLabeledText ( newValue, string.Empty, null );
            return true;
        }

        if ( string.IsNullOrEmpty ( newValue ) ) {
            block.AddItem ( title, TaskType.Delete, null, null, true, false, true, false, false )
                .AddLabeledText ( string.Empty, oldValue, null );
            return true;
        }

        block.AddItem ( title, TaskType.Edit, null, null, true, false, true, false, false )
            .AddLabeledText ( newValue, oldValue, null );
        return true;
    }
}
