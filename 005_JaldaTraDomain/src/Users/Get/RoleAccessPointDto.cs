using JaldaTra.Shared.AccessPoints;

namespace JaldaTra.Domain.Users.Get;

public class RoleAccessPointDto
{
    public RoleAccessRightDto AccessRight { get; set; } = null!;
    
    /// <summary>
    /// null! only hides the warning; Features stays null until assigned, unlike
    /// RemoteOpenDto.AccessTimes.
    /// </summary>
    public List<RoleAccessPointFeatureDto> Features { get; set; } = null!;

    public Guid Id { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Only SerialNumber may be null; the other strings are declared non-nullable.
    /// </summary>
    public string? SerialNumber { get; set; }

    public string Type { get; set; } = null!;
}

public class RoleAccessPointFeatureDto
{
    public AccessPointFeature Type { get; set; }
}

public class RoleAccessRightDto
{
    /// <summary>
    /// The id of an access right.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Specifies the access time type.
    /// </summary>
    public Shared.Roles.AccessTimeType Type { get; set; }
}
