/*
 * Builds a user setup route from an invitation context through the shared orchestrator, scheduling
 * user tasks with true and no callback.
 */
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Users;
using JaldaTra.Application;

public class RouteBuilderWithoutCallback(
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
        // Passes true and a null callback where RouteBuilderWithCallback passes false and
        // ApplyTaskBatch, then returns the blocks left pending.
        return ScheduleUserTasks(parameters, true, null).TakePendingBlocks();
    }

    public override IItemProvider Resolve(InvitationContext parameters, InvitationContext previousParameters)
    {
        // Same plan as the callback variant.
        return BuildUserSetupPlan(parameters);
    }
}
