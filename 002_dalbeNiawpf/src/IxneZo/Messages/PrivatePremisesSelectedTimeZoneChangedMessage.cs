/*
 * Bundles a private premise id, its role id, a time zone string and linked user role ids, each
 * returned as passed in.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class PrivatePremisesSelectedTimeZoneChangedMessage(Guid privatePremiseId, Guid privatePremiseRoleId, string selectedTimeZone,
    IEnumerable<Guid> linkedUserRoles)
{
    public Guid PrivatePremiseId => privatePremiseId;

    public Guid PrivatePremiseRoleId => privatePremiseRoleId;

    public string SelectedTimeZone => selectedTimeZone;

    /// <summary>
    /// Returns the given sequence itself, not a copy, so a lazy sequence is enumerated again on
    /// each pass.
    /// </summary>
    public IEnumerable<Guid> LinkedUserRoles => linkedUserRoles;
}
