using System;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    /// <summary>
    /// A lock as a role's access-times page lists it: the lock's id and the name shown in the
    /// access-point menu. Written for its callers (AccessPointTimeProfiles, AccessTimesViewModel),
    /// which use it but did not declare it.
    /// </summary>
    public class RoleAccessPointViewModel : ICloneable
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public object Clone() => MemberwiseClone();
    }
}
