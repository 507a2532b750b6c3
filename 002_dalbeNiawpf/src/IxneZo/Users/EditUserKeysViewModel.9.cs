using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Shared.Roles;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
    /// <summary>
    /// Looks in the locally held role lists first and asks the server only when neither has the id.
    /// </summary>
    private async Task<RoleWithValidityPeriod> GetRole(Guid roleId)
    {
        var role = this.OriginallyAssignedRoles.FirstOrDefault(e => e.Id == roleId);
        if (role is not null)
        {
            return role;
        }

        role = this.RoleInformationForCombinedShares.FirstOrDefault(e => e.Id == roleId);
        if (role is not null)
        {
            return role;
        }

        return await this._roleQueries.GetRoleWithDetails(roleId);
    }

    private async Task<string> GetRoleName(RoleWithValidityPeriod role)
    {
        switch (role.Type)
        {
            case RoleType.Basic:
            case RoleType.MainUser:
                return role.Name;

            case RoleType.Private:
                {
                    var privatePremise = await this._privatePremiseQueries.GetDeviceDetails(role.Id);
                    return privatePremise?.DisplayName ?? string.Empty;
                }

            case RoleType.SharedAccess:
                {
                    var format = UsersStrings.SharedFromRole;
                    // Only the first premise is named; with no premise ids the default Guid is
                    // queried, and a null premise leaves the name blank in the format.
                    var premise = await this._premisesQueries.GetPremiseAsync(role.Premises.FirstOrDefault());
                    return string.Format(format, premise?.Name);
                }

            default:
                return string.Empty;
        }
    }

    public async Task Refresh()
    {
        this._isRefreshing = true;

        try
        {
            await this.InitializeInternal();
        }
        finally
        {
            // Reset in finally so a failed initialization never leaves the page flagged as
            // refreshing.
            this._isRefreshing = false;
        }
    }
}
