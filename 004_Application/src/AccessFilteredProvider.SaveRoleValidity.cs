/// <summary>
/// Applies access changes limited to the keys and roles the current user may manage.
/// </summary>
public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    /// <summary>
    /// Ends the validity of removed keys, unassigns the shared roles of owner roles
    /// and re-applies the validity periods of the affected user and admin roles.
    /// </summary>
    public async Task SaveRoleValidityAsync(InvitationContext input, InvitationContext output)
    {
        var primarySession = this.KeyQueryService.GetBlocklist(input, output);

        // Owner keys keep their validity here; only the other keys of the primary session are
        // ended.
        var keys = primarySession.GetBackups().Where(PredicateCache.Instance.IsNotSecondaryRole).ToList();
        foreach(var key in keys)
        {
            await this.rolesProvider.EndValidityPeriod(key.GroupId);
        }

        foreach(var key in primarySession.GetEntries())
        {
            await this.rolesProvider.EndValidityPeriod(key.GroupId);
        }

        if(primarySession.GetBackups().Any(PredicateCache.Instance.IsSecondaryRole))
        {
            foreach(var owner in primarySession.GetBackups().Where(PredicateCache.Instance.IsSecondaryRoleCheck))
            {
                var shares = primarySession.GetCompleted();
                var unassignedShareIds = new List<Guid>();
                // The query is deferred, so the Contains check sees ids added to unassignedShareIds during
                // the loop below. A share id repeated within this owner's shares is unassigned
                // only once. The list starts empty for each owner.
                var shareIds = shares
                    .Where(share => PredicateCache.Instance.IsShareOf(share, owner))
                    .SelectMany(PredicateCache.Instance.GetShareIds, PredicateCache.Instance.CreateShareRef)
                    .Where(shareRef => !unassignedShareIds.Contains(shareRef.Id))
                    .Select(PredicateCache.Instance.GetShareId);
                foreach(var shareId in shareIds)
                {
                    await this.rolesProvider.UnAssignSharedRole(shareId);
                    unassignedShareIds.Add(shareId);
                }
            }
        }

        var handler = this.KeyQueryService.GetRule(input, output);
        // The secondary session takes the primary session as input.
        var secondarySession = this.KeyQueryService.UpdateBlocklist(input, output, primarySession);

        foreach(var key in secondarySession.GetBackups())
        {
            await this.rolesProvider.EndValidityPeriod(key.GroupId);
        }

        foreach(var key in secondarySession.GetEntries())
        {
            await this.rolesProvider.EndValidityPeriod(key.GroupId);
        }

        var roles = this.KeyQueryService.UpdateRule(input, output, handler);
        var userRoles = roles.UserRoles.Where(PredicateCache.Instance.IsDisabled).ToList();
        var adminRoles = roles.AdministratorRoles.Where(PredicateCache.Instance.IsDisabled).ToList();

        // With no user or admin roles left after filtering, no validity period is re-applied.
        if(userRoles.Count == 0 && adminRoles.Count == 0)
        {
            return;
        }

        foreach(var role in userRoles)
        {
            // Description is passed as the time zone for both bounds, so start and end are
            // converted in the same zone.
            var startUtc = TimeZoneHelper.ConvertToUtc(role.StartDate, role.Description);
            var endUtc = TimeZoneHelper.ConvertToUtc(role.EndDate, role.Description);
            await this.ClientContext.UpdateResourceWindow(role.GroupId, startUtc, endUtc, role.Description);
        }

        foreach(var role in adminRoles)
        {
            var startUtc = TimeZoneHelper.ConvertToUtc(role.StartDate, role.Description);
            var endUtc = TimeZoneHelper.ConvertToUtc(role.EndDate, role.Description);
            await this.ClientContext.UpdateResourceWindow(role.GroupId, startUtc, endUtc, role.Description);
        }
    }
}
