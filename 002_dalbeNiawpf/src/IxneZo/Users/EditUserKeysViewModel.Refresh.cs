using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Keys;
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

        // A role the user doesn't hold yet comes with no validity period of its own.
        var details = await this._roleQueries.GetRoleWithDetails(roleId);
        return new RoleWithValidityPeriod(details.Id, details.Name, details.Description, details.Premises, [],
            details.Type, string.Empty, details.AllLocks);
    }

    /// <summary>
    /// The roles a key carries, each taken as GetRole finds it: the user's own, a share's, or the
    /// server's.
    /// </summary>
    private async Task<List<RoleWithValidityPeriod>> GetCombinedRoleListForKey(Key key)
    {
        var roles = new List<RoleWithValidityPeriod>();
        foreach (var roleId in key.Roles)
        {
            roles.Add(await this.GetRole(roleId));
        }

        return roles;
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

    /// <summary>
    /// Everything the page shows is read again: its selected roles and key sources, then the roles
    /// of every key that is kept.
    /// </summary>
    private async Task InitializeInternal()
    {
        await this.InitializeCommonData(this.AllSelectedRoles.Select(o => o.Id).ToList());
        if (this.PhoneKey != null)
        {
            await this.UpdatePhoneKeyRoles(this.PhoneKeySourceItemContainerViewModel);
        }

        foreach (var container in this.KeyFobItemContainerViewModels)
        {
            if (!this.IsKeyScheduledForDeletion(container.KeySourceItemContainerViewModel.KeyId))
            {
                await this.UpdateKeyFobRoles(container);
            }
        }

        foreach (var container in this.K5KeyItemContainerViewModels)
        {
            await this.UpdateK5KeyRoles(container);
        }

        await this.UpdatePhoneKeyValidityComponent();
    }

    /// <summary>
    /// The roles chosen in the wizard become the page's selected roles and its key sources, each
    /// as GetRole finds it and with the validity periods set in the wizard.
    /// </summary>
    private async Task InitializeCommonData(IEnumerable<Guid> roleIds)
    {
        var roles = new List<RoleWithValidityPeriod>();
        foreach (var roleId in roleIds)
        {
            roles.Add(await this.GetRole(roleId));
        }

        roles = this.ApplyOverriddenValidityPeriods(roles);

        this.AllSelectedRoles.Clear();
        foreach (var role in roles)
        {
            this.AllSelectedRoles.Add(role);
        }

        this.KeySourcesControlViewModel.KeySourceItems.Clear();
        this.KeySourcesControlViewModel.AddKeySourceItems(
            this._keySourceItemHelper.CreateKeySourceItems(roles, this._overriddenValidityPeriods));
    }

    private async Task UpdatePhoneKeyRoles(KeySourceItemContainerViewModel container)
    {
        var roles = await this.ReloadKeySources(container);
        var phoneKeyRoles = this.SelectedPhoneKeyRoles.Select(o => roles.FirstOrDefault(r => r.Id == o.Id) ?? o).ToList();
        this.SelectedPhoneKeyRoles.Clear();
        foreach (var role in phoneKeyRoles)
        {
            this.SelectedPhoneKeyRoles.Add(role);
        }
    }

    private async Task UpdateKeyFobRoles(KeyFobItemContainerViewModel container)
    {
        var roles = await this.ReloadKeySources(container.KeySourceItemContainerViewModel);
        container.UpdateRoles(container.SelectedRoles.Select(o => roles.FirstOrDefault(r => r.Id == o.Id) ?? o).ToList());
    }

    private Task UpdateK5KeyRoles(KeyFobItemContainerViewModel container) => this.UpdateKeyFobRoles(container);

    /// <summary>
    /// Each source on the key is built again in its place from its role as GetRole finds it now,
    /// with the periods set in the wizard; a role without locks keeps its old source. Returns those
    /// roles.
    /// </summary>
    private async Task<List<RoleWithValidityPeriod>> ReloadKeySources(KeySourceItemContainerViewModel container)
    {
        var roles = new List<RoleWithValidityPeriod>();
        foreach (var roleId in container.SelectedKeyItems.Select(o => o.RoleId).Where(o => o != Guid.Empty).Distinct().ToList())
        {
            roles.Add(await this.GetRole(roleId));
        }

        roles = this.ApplyOverriddenValidityPeriods(roles);
        foreach (var item in this._keySourceItemHelper.CreateKeySourceItems(roles, this._overriddenValidityPeriods).Where(o => o.RoleId != Guid.Empty))
        {
            UpdateKeySourceContainer(container, item.RoleId, item);
        }

        return roles;
    }

    /// <summary>
    /// A key fob or K5 key the user has set to be deleted on saving.
    /// </summary>
    private bool IsKeyScheduledForDeletion(Guid keyId) =>
        this.KeyFobItemContainerViewModels.Concat(this.K5KeyItemContainerViewModels)
            .Any(o => o.IsKeyFobDeleted && o.KeySourceItemContainerViewModel.KeyId == keyId);

    /// <summary>
    /// The phone key's sources are checked again (one validity period each, the same for all), and
    /// the validity periods area follows.
    /// </summary>
    private async Task UpdatePhoneKeyValidityComponent()
    {
        await this.PhoneKeySourceItemContainerViewModel.SelectedKeySourcesUpdated();
        this.UpdateValidityPeriodsVisibility();
    }
}
