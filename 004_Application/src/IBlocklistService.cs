/*
 * Contract for reading, updating and grouping blocklists, their entries, subscriptions and events.
 * Most members take a context and a target InvitationContext, while the context-only subscription
 * queries take just one. The update methods take the value to store and return a value of the same
 * type. The remaining members merge ids, add or replace group keys against a TextBlock, and check
 * or format date periods.
 */
using JaldaTra.Application;
public interface IBlocklistService {
    List<RoleAssignment> FindBlocklists(InvitationContext context, InvitationContext target);
    List<RoleAssignment> FindBlocklistItems(InvitationContext context, InvitationContext target);
    RecordBuckets GetBlocklist(InvitationContext context, InvitationContext target);
    IEnumerable<RoleDefinition> GetEntries(InvitationContext context, InvitationContext target);
    UserAndAdminRoles GetRule(InvitationContext context, InvitationContext target);
    RecordBuckets UpdateBlocklist(InvitationContext context, InvitationContext target, RecordBuckets buckets);
    UserAndAdminRoles UpdateRule(InvitationContext context, InvitationContext target, UserAndAdminRoles roles);
    RecordBuckets GetBlocklistById(InvitationContext context, InvitationContext target, Guid id);
    void AddEntries(ICollection<GroupKey> keys, TextBlock block);
    /// <summary>
    /// Unlike AddEntries, this also takes a title and a context alongside the old and new key sets.
    /// </summary>
    void ReplaceEntries(ICollection<GroupKey> oldKeys, ICollection<GroupKey> newKeys, TextBlock block, string title, InvitationContext context);
    IEnumerable<BlocklistKey> GetSubscriptions(InvitationContext context, InvitationContext target);
    IEnumerable<BlocklistKey> ListSubscriptions(InvitationContext context, InvitationContext target);
    IEnumerable<KeyGroup> FindEvents(InvitationContext context, InvitationContext target);
    IEnumerable<KeyGroup> ListEvents(InvitationContext context, InvitationContext target);
    Guid MergeIds(IEnumerable<Guid> ids);
    IEnumerable<RoleDefinition> SearchEntries(InvitationContext context, InvitationContext target);
    ICollection<BlocklistKey> GetAllSubscriptions(InvitationContext context);
    ICollection<BlocklistKey> GetActiveSubscriptions(InvitationContext context);
    List<Pair<BlocklistKey>> GroupSubscriptions(InvitationContext context, InvitationContext target);
    ICollection<BlocklistKey> GetPendingSubscriptions(InvitationContext context);
    /// <summary>
    /// Both period bounds are nullable, so a period may be open at either end.
    /// </summary>
    bool IsWithinPeriod(TextBlock block, DateTime? from, DateTime? to, string title);
    bool IsDuplicate(TextBlock block, string first, string second, string title);
    string FormatPeriod(DateTime? from, DateTime? to);
}
