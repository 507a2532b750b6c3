namespace JaldaTra.Application.WizardRouteWorkers.BlocklistGroups
{
    /// <summary>
    /// The checks ManageBlocklistGroupsWorkflow uses to find changed groups. Written for its calls,
    /// which use it but did not declare it; each check answers true when the group changed.
    /// </summary>
    public static class LockGroupComparer
    {
        /// <summary>
        /// True when the two member lists do not hold the same device Ids (order ignored); the
        /// workflow calls it to pick the groups whose devices must be reprogrammed.
        /// </summary>
        public static bool HasDifferentIds(ICollection<DeviceLock> members, ICollection<DeviceLock> previousMembers) =>
            !members.Select(device => device.Id).ToHashSet().SetEquals(previousMembers.Select(device => device.Id));

        public static bool HasDifferentName(LockGroup group, LockGroup previousGroup) => group.Name != previousGroup.Name;

        /// <summary>
        /// True when the name or the devices changed; such groups are listed as edited.
        /// </summary>
        public static bool HasChanged(LockGroup group, LockGroup previousGroup) =>
            HasDifferentName(group, previousGroup) || HasDifferentIds(group.Members, previousGroup.Members);
    }
}
