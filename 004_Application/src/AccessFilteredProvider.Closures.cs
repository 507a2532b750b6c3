using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
/// The captured values and lambda bodies of AccessFilteredProvider's queries and steps, which its
/// pieces use but did not declare.
/// </summary>
public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    private sealed partial class InviteState
    {
        internal BlocklistKey Account;
    }

    /// <summary>
    /// The edit's steps, in the order Resolve queues them.
    /// </summary>
    private sealed class EditContext
    {
        internal AccessFilteredProvider Manager;
        internal InvitationContext Context;
        internal InvitationContext Target;

        internal Task SendInvite() => Manager.SaveChangesAsync(Context, Target);

        internal Task RevokeInvite() => Manager.SaveRoleValidityAsync(Context, Target);

        internal Task ResendInvite() => Manager.SaveKeyChangesAsync(Context, Target);

        internal Task InviteNewUser() =>
            Manager.UsersProvider.InviteUser(Context.GetRepository().GetIdentifier(), PageCache.BuildInstructions(Context.GetSender()));
    }

    private sealed class InviteSender
    {
        internal AccessFilteredProvider Manager;
        internal InvitationContext Context;

        internal Task Invite() =>
            Manager.UsersProvider.InviteUser(Context.GetRepository().GetIdentifier(), PageCache.BuildInstructions(Context.GetSender()));
    }

    private sealed class AccountMatcher
    {
        internal BlocklistKey Account;

        internal bool SameAccount(BlocklistKey key) => key.KeyGuid == Account.KeyGuid;
    }

    /// <summary>
    /// Phone-key sources whose role is among the given ids.
    /// </summary>
    private sealed class InviteeShareFilter
    {
        internal HashSet<Guid> ExcludedIds;

        internal bool IsExcluded(RoleAssignment assignment) => ExcludedIds.Contains(assignment.GetUserId());
    }

    private sealed class InviteeExclusionFilter
    {
        internal List<Guid> ExcludedIds;

        internal bool IsNotExcluded(RoleAssignment assignment) => !ExcludedIds.Contains(assignment.GetUserId());
    }

    /// <summary>
    /// A key's group passes while it still holds a role that is not excluded.
    /// </summary>
    private sealed class GroupMemberFilter
    {
        internal List<Guid> ExcludedIds;

        internal bool HasInvitee(KeyGroup group) => group.GetItems().Any(item => !ExcludedIds.Contains(item.GetUserId()));
    }
}
