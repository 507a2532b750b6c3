using System;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    /// <summary>
    /// A lock group as a role's access-times page lists it: the group's id and the text shown in
    /// the access-point menu. Written for its callers (AccessPointGroupTimeProfiles,
    /// AccessTimesViewModel), which use it but did not declare it.
    /// </summary>
    public class RoleAccessPointGroupViewModel : ICloneable
    {
        public Guid Id { get; set; }

        public string Description { get; set; } = string.Empty;

        public object Clone() => MemberwiseClone();
    }
}
