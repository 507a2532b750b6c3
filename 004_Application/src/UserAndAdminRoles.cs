/// <summary>
/// Pairs user-role and administrator-role GroupKey lists; record equality compares list references,
/// not contents.
/// </summary>
public record UserAndAdminRoles
{
    public List<GroupKey> UserRoles { get; set; }
    public List<GroupKey> AdministratorRoles { get; set; }
}
