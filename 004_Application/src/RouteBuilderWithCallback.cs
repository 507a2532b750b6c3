/*
 * Builds a user setup route from an invitation context through the shared orchestrator, scheduling
 * user tasks with false and the ApplyTaskBatch callback.
 */
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Users;
using JaldaTra.Application;

public class RouteBuilderWithCallback(
    IUsersProvider usersProvider,
    IRolesProvider rolesProvider,
    IKeysProvider keysProvider,
    IBlocklistService blocklistService,
    ILockManager lockManager,
    IResourceStore resourceStore)
    : UserKeyOrchestrator<InvitationContext>(usersProvider, rolesProvider, keysProvider, blocklistService, lockManager,
        resourceStore)
{
    public override List<TextBlock> FindMatches(InvitationContext parameters, InvitationContext previousParameters)
    {
        // Returns the text blocks left pending after scheduling; this false/ApplyTaskBatch pair is
        // the only difference from RouteBuilderWithoutCallback.
        return ScheduleUserTasks(parameters, false, ApplyTaskBatch).TakePendingBlocks();
    }

    public override IItemProvider Resolve(InvitationContext parameters, InvitationContext previousParameters)
    {
        // Plan building is identical in both route builders.
        return BuildUserSetupPlan(parameters);
    }
}
