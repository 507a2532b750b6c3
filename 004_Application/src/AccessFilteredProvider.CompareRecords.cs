/*
 * Compares two InvitationContext records field by field and writes each difference into a
 * basic-information text block on Primary, setting hasChanges when any field differs. The first
 * two fields are compared inline with invariant, case-insensitive string equality and added to the
 * block directly. The remaining fields go to KeyQueryService.IsDuplicate or IsWithinPeriod, which
 * receive the block and label, and whose bool result alone sets the flag. CompareRecords only ever
 * sets hasChanges to true, so a false value before the call stays false only when every field
 * matches. The nested PredicateCache holds a static singleton and static delegate slots whose
 * signatures match its instance helpers, which select ids, test Role and IsEnabled, pick a group's
 * first element and flatten share ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Premises;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Shares;
using JaldaTra.Application;

public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    #region Methods

    /// <summary>
    /// Each item shows the source value first and the target value second. A null city or reference
    /// on the source side throws NullReferenceException at the instance Equals call. A null on the
    /// target side makes Equals return false, so it counts as a change.
    /// </summary>
    private void CompareRecords(InvitationContext source, InvitationContext target)
    {
        // The block is added before any field is compared, so it is on Primary even when no field
        // differs.
        TextBlock block = Primary.AddBlock(SharedStrings.BasicInformation);

        // LastName
        if (!source.GetRepository().GetCity().Equals(target.GetRepository().GetCity(), StringComparison.InvariantCultureIgnoreCase))
        {
            // Case is ignored under invariant culture, so "smith" against "Smith" adds nothing,
            // while "Smith" against "Smyth" reaches this line and adds an item.
            hasChanges = true;
            // The label is LastName, but the compared and displayed values are the repositories'
            // GetCity results.
            block.AddItem(SharedStrings.LastName, TaskType.Edit, default(PremiseIcon?), default(GeneralIcon?), true, false, true, false,
                false).AddLabeledText(source.GetRepository().GetCity(), target.GetRepository().GetCity(), default(PremiseIcon?));
        }

        // FirstName
        if (!source.GetRepository().GetReference().Equals(target.GetRepository().GetReference(), StringComparison.InvariantCultureIgnoreCase))
        {
            // Same rule as above: a case-only difference in GetReference is not a change.
            hasChanges = true;
            // The arguments match the previous AddItem call. Only the label and the two
            // GetReference values differ.
            block.AddItem(SharedStrings.FirstName, TaskType.Edit, default(PremiseIcon?), default(GeneralIcon?), true, false, true, false,
                false).AddLabeledText(source.GetRepository().GetReference(), target.GetRepository().GetReference(), default(PremiseIcon?));
        }

        // PhoneNumber
        if (KeyQueryService.IsDuplicate(block, source.GetRepository().GetStreet(), target.GetRepository().GetStreet(), SharedStrings.PhoneNumber))
        {
            // From here on, IsDuplicate returns whether this field differs. Only that result decides the
            // flag.
            hasChanges = true;
        }

        // Company
        if (KeyQueryService.IsDuplicate(block, source.GetRepository().GetTitle(), target.GetRepository().GetTitle(), SharedStrings.Company))
        {
            // Unlike the first two fields, no AddItem call appears here. The block and label are
            // handed to IsDuplicate together with the two GetTitle values.
            hasChanges = true;
        }

        // Title
        if (KeyQueryService.IsDuplicate(block, source.GetRepository().GetName(), target.GetRepository().GetName(), SharedStrings.Title))
        {
            // Compares the GetName values under the Title label.
            hasChanges = true;
        }

        // Info1
        if (KeyQueryService.IsDuplicate(block, source.GetRepository().GetEmail(), target.GetRepository().GetEmail(), SharedStrings.Info1))
        {
            // Compares the GetEmail values under the Info1 label.
            hasChanges = true;
        }

        // Info2
        if (KeyQueryService.IsDuplicate(block, source.GetRepository().GetPhone(), target.GetRepository().GetPhone(), SharedStrings.Info2))
        {
            // Compares the GetPhone values under the Info2 label.
            hasChanges = true;
        }

        // Language
        if (KeyQueryService.IsDuplicate(block, source.GetRepository().GetPreferredLanguage()?.DisplayName ?? string.Empty, target.GetRepository().GetPreferredLanguage()?.DisplayName ?? string.Empty, SharedStrings.Language))
        {
            // A missing language on either side is passed as an empty string, so IsDuplicate never receives
            // null for this field.
            hasChanges = true;
        }

        // EndDateOfEmployment
        if (KeyQueryService.IsWithinPeriod(block, source.GetRepository().GetExpiresAt(), target.GetRepository().GetExpiresAt(), SharedStrings.EndDateOfEmployment))
        {
            // The employment end date goes through IsWithinPeriod, not IsDuplicate.
            hasChanges = true;
        }
    }

    #endregion

    [Serializable]
    private sealed partial class PredicateCache
    {
        /// <summary>
        /// Assigned once by the static constructor. The instance helpers below are reached through
        /// it, while the delegate slots are static.
        /// </summary>
        public static readonly PredicateCache Instance;

        /// <summary>
        /// These delegate slots have no initializer here. Each stays null until assigned, and
        /// invoking a null slot throws NullReferenceException.
        /// </summary>
        public static Func<GroupKey, Guid> SelectIdFirst;

        public static Func<GroupKey, Guid> SelectIdSecond;

        public static Func<GroupKey, Guid> SelectIdThird;

        public static Func<GroupKey, Guid> SelectIdFourth;

        public static Func<GroupKey, Guid> SelectIdFifth;

        /// <summary>
        /// Has the predicate shape of IsPrimaryRole, IsSecondaryRole, IsEnabled and their variants,
        /// which all take a GroupKey and return bool.
        /// </summary>
        public static Func<GroupKey, bool> IsActiveFirst;

        public static Func<GroupKey, bool> IsActiveSecond;

        public static Func<GroupKey, bool> IsActiveThird;

        public static Func<GroupKey, Guid> SelectGroupKey;

        /// <summary>
        /// Has the shape of PickFirstRecord, mapping one Guid-keyed grouping of GroupKey records to
        /// a single record.
        /// </summary>
        public static Func<IGrouping<Guid, GroupKey>, GroupKey> PickFirstOfGroup;

        public static Func<GroupKey, bool> IsActiveFourth;

        public static Func<GroupKey, bool> IsActiveFifth;

        public static Func<GroupKey, Guid> SelectIdSixth;

        public static Func<IGrouping<Guid, GroupKey>, GroupKey> PickFirstOfGroupB;

        public static Func<GroupKey, Guid> SelectIdSeventh;

        public static Func<IGrouping<Guid, GroupKey>, GroupKey> PickFirstOfGroupC;

        public static Func<GroupKey, bool> IsActiveSixth;

        public static Func<GroupKey, Guid> SelectIdEighth;

        public static Func<IGrouping<Guid, GroupKey>, GroupKey> PickFirstOfGroupD;

        public static Func<GroupKey, Guid> SelectIdNinth;

        public static Func<IGrouping<Guid, GroupKey>, GroupKey> PickFirstOfGroupE;

        public static Func<GroupKey, bool> IsActiveSeventh;

        public static Func<GroupKey, bool> IsActiveEighth;

        public static Func<GroupKey, bool> IsActiveNinth;

        public static Func<GroupKey, bool> IsActiveTenth;

        public static Func<GroupKey, bool> IsActiveEleventh;

        public static Func<GroupKey, bool> IsActiveTwelfth;

        public static Func<GroupKey, bool> IsActiveThirteenth;

        public static Func<GroupKey, bool> IsActiveFourteenth;

        public static Func<GroupKey, bool> IsActiveFifteenth;

        public static Func<GroupKey, bool> IsActiveSixteenth;

        public static Func<GroupKey, bool> IsActiveSeventeenth;

        public static Func<GroupKey, bool> IsActiveEighteenth;

        public static Func<GroupKey, bool> IsActiveNineteenth;

        public static Func<GroupKey, bool> IsActiveTwentieth;

        public static Func<GroupKey, bool> IsActiveTwentyFirst;

        public static Func<RoleAssignment, string> SelectNameFirst;

        public static Func<RoleAssignment, string> SelectNameSecond;

        public static Func<RoleAssignment, string> SelectNameThird;

        public static Func<GroupKey, bool> IsEnabledFirst;

        public static Func<GroupKey, bool> IsEnabledSecond;

        public static Func<GroupKey, bool> IsEnabledThird;

        /// <summary>
        /// Together with ProjectChildId and SelectProjectedId, this matches GetShareIds,
        /// CreateShareRef and GetShareId: the ids a share yields, a pairing of share and id, and
        /// the id read back.
        /// </summary>
        public static Func<CombinedShare, IEnumerable<Guid>> SelectChildIds;

        public static Func<CombinedShare, Guid, ShareIdentity<CombinedShare, Guid>> ProjectChildId;

        public static Func<ShareIdentity<CombinedShare, Guid>, Guid> SelectProjectedId;

        public static Func<GroupKey, bool> IsEnabledFourth;

        public static Func<GroupKey, bool> IsEnabledFifth;

        public static Func<RoleAssignment, Guid> SelectOwnerIdFirst;

        public static Func<RoleAssignment, Guid> SelectOwnerIdSecond;

        public static Func<RoleAssignment, Guid> SelectOwnerIdThird;

        public static Func<GroupKey, Guid> SelectRecordKey;

        public static Func<RoleAssignment, Guid> SelectOwnerIdFourth;

        public static Func<RoleAssignment, Guid> SelectOwnerIdFifth;

        public static Func<RoleAssignment, Guid> SelectOwnerIdSixth;

        /// <summary>
        /// Has the shape of GetFirst, taking the first key out of a BlocklistKey pair.
        /// </summary>
        public static Func<Pair<BlocklistKey>, BlocklistKey> SelectFirstItem;

        public static Func<RoleAssignment, string> SelectTitle;

        public static Func<RoleAssignment, string> SelectSubtitle;

        public static Func<RoleAssignment, string> SelectLabel;

        /// <summary>
        /// Skipped by binary serialization, so after deserialization this field is null whatever it
        /// held before.
        /// </summary>
        [NonSerialized]
        internal string cachedLabel;

        /// <summary>
        /// The runtime runs this before the first access to any static member, so Instance is set
        /// before it can be read.
        /// </summary>
        static PredicateCache()
        {
            Instance = new PredicateCache();
        }

        public PredicateCache()
        {
        }

        /// <summary>
        /// Like GetRecordKey, GetOwnerId, GetAccountId, GetContactId, GetTeamId, GetDepartmentId,
        /// GetLocationId, GetGroupId and GetUnitId, this returns record.Id. All of them give the
        /// same Guid for the same record.
        /// </summary>
        internal Guid GetRecordId(GroupKey record)
        {
            return record.Id;
        }

        internal Guid GetRecordKey(GroupKey record)
        {
            return record.Id;
        }

        internal Guid GetOwnerId(GroupKey record)
        {
            return record.Id;
        }

        internal Guid GetAccountId(GroupKey record)
        {
            return record.Id;
        }

        internal Guid GetContactId(GroupKey record)
        {
            return record.Id;
        }

        /// <summary>
        /// Matches RoleType.Private exactly. IsPrimaryRoleCheck and IsPrimaryRoleB give the same
        /// result.
        /// </summary>
        internal bool IsPrimaryRole(GroupKey record)
        {
            return record.Role == RoleType.Private;
        }

        internal bool IsPrimaryRoleCheck(GroupKey record)
        {
            return record.Role == RoleType.Private;
        }

        /// <summary>
        /// True for every role but a role share (shared access).
        /// </summary>
        internal bool IsNotSecondaryRole(GroupKey record)
        {
            return !(record.Role == RoleType.SharedAccess);
        }

        /// <summary>
        /// Returns record.Id, the same value as the other id selectors.
        /// </summary>
        internal Guid GetTeamId(GroupKey record)
        {
            return record.Id;
        }

        /// <summary>
        /// Returns the group's first element in enumeration order. A grouping produced by GroupBy
        /// has at least one element, but First throws InvalidOperationException on an empty
        /// sequence.
        /// </summary>
        internal GroupKey PickFirstRecord(IGrouping<Guid, GroupKey> group)
        {
            return group.First();
        }

        /// <summary>
        /// The exact complement of IsNotSecondaryRole. IsSecondaryRoleCheck returns the same
        /// result.
        /// </summary>
        internal bool IsSecondaryRole(GroupKey record)
        {
            return record.Role == RoleType.SharedAccess;
        }

        internal bool IsSecondaryRoleCheck(GroupKey record)
        {
            return record.Role == RoleType.SharedAccess;
        }

        internal Guid GetDepartmentId(GroupKey record)
        {
            return record.Id;
        }

        /// <summary>
        /// Identical to PickFirstRecord, as are PickFirstRecordC, D and E.
        /// </summary>
        internal GroupKey PickFirstRecordB(IGrouping<Guid, GroupKey> group)
        {
            return group.First();
        }

        internal Guid GetLocationId(GroupKey record)
        {
            return record.Id;
        }

        internal GroupKey PickFirstRecordC(IGrouping<Guid, GroupKey> group)
        {
            return group.First();
        }

        /// <summary>
        /// True for every role but a private premise.
        /// </summary>
        internal bool IsNotPrimaryRole(GroupKey record)
        {
            return !(record.Role == RoleType.Private);
        }

        internal Guid GetGroupId(GroupKey record)
        {
            return record.Id;
        }

        internal GroupKey PickFirstRecordD(IGrouping<Guid, GroupKey> group)
        {
            return group.First();
        }

        internal Guid GetUnitId(GroupKey record)
        {
            return record.Id;
        }

        internal GroupKey PickFirstRecordE(IGrouping<Guid, GroupKey> group)
        {
            return group.First();
        }

        /// <summary>
        /// Same test as IsNotPrimaryRole, and so are C, D and E. SharedAccess records pass, since
        /// only Private is excluded.
        /// </summary>
        internal bool IsNotPrimaryRoleB(GroupKey record)
        {
            return !(record.Role == RoleType.Private);
        }

        internal bool IsNotPrimaryRoleC(GroupKey record)
        {
            return !(record.Role == RoleType.Private);
        }

        internal bool IsNotPrimaryRoleD(GroupKey record)
        {
            return !(record.Role == RoleType.Private);
        }

        /// <summary>
        /// This reads IsEnabled only and ignores Role, so a disabled private-premise record returns false.
        /// </summary>
        internal bool IsEnabled(GroupKey record)
        {
            return record.IsEnabled;
        }

        /// <summary>
        /// Same result as IsEnabled.
        /// </summary>
        internal bool IsEnabledCheck(GroupKey record)
        {
            return record.IsEnabled;
        }

        internal bool IsPrimaryRoleB(GroupKey record)
        {
            return record.Role == RoleType.Private;
        }

        internal bool IsNotPrimaryRoleE(GroupKey record)
        {
            return !(record.Role == RoleType.Private);
        }

        /// <summary>
        /// A period that is not enabled is one the user already held with other dates: its window
        /// is updated in place rather than assigned anew.
        /// </summary>
        internal bool IsDisabled(GroupKey record)
        {
            // The exact complement of IsEnabled for every record.
            return !record.IsEnabled;
        }

        /// <summary>
        /// A shared role carries the id of the combined share that grants it.
        /// </summary>
        internal bool IsShareOf(CombinedShare share, GroupKey sharedRole)
        {
            // Matches on Guid equality alone, so a share and a GroupKey with the same Id pair up
            // whatever the record's Role is.
            return share.Id == sharedRole.Id;
        }

        internal IEnumerable<Guid> GetShareIds(CombinedShare share)
        {
            return share.ShareIds;
        }

        /// <summary>
        /// For a share whose ShareIds are {a, b}, this makes (share, a) and (share, b), and
        /// GetShareId maps them back to a and b.
        /// </summary>
        internal ShareIdentity<CombinedShare, Guid> CreateShareRef(CombinedShare share, Guid id)
        {
            return new ShareIdentity<CombinedShare, Guid>(share, id);
        }

        internal Guid GetShareId(ShareIdentity<CombinedShare, Guid> shareRef)
        {
            return shareRef.Id;
        }

        /// <summary>
        /// A role source's user id is the id of the role it grants, which the key calls take.
        /// </summary>
        internal Guid GetRoleId(RoleAssignment assignment)
        {
            return assignment.GetUserId();
        }

        internal string GetUserName(RoleAssignment assignment)
        {
            // Returns the assignment's GetUserName result unchanged.
            return assignment.GetUserName();
        }

        /// <summary>
        /// The first of a pair is the key as now edited.
        /// </summary>
        internal BlocklistKey GetFirst(Pair<BlocklistKey> pair)
        {
            return pair.First;
        }
    }
}
