/*
 * Refreshes the setup front page: it gathers item counts from several query services according to
 * the user's rights, then turns them into flags, button choices and localized link texts. The
 * counts are kept in fields shared with the rest of the view model. Refresh runs every query first
 * and derives display state only after all results are assigned. Changing AreThereAnyPremises,
 * including from Refresh, recomputes two dependent enablement flags.
 */
using dalbeNia.wpf.Common;
using JaldaTra.Shared;
using System.Windows;
using Autofac;
using dalbeNia.wpf.IxneZo.UserRoles;
using dalbeNia.wpf.IxneZo.Premises;
using NodaTime;
using NodaTime.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JaldaTra.Domain;

namespace dalbeNia.wpf.IxneZo.FrontPage;

public partial class FrontPageCustomerSystemSetupViewModel : LocalizableObservableValidator
{
    public async Task Refresh()
    {
        int premiseTypeCount = 0;
        // Each entry pairs a count query with the setter that stores its result, so the queries
        // can run together and their results go to the right fields afterwards.
        var queries = new List<(Task<int> Task, Action<int> AssignResult)>();

        // Without the ManagePremises right these counts are not queried, so their fields keep
        // whatever values they held before this call.
        if (_authorizationProvider.HasRight("ManagePremises"))
        {
            queries.Add((_premiseQueries.CountPremisesAsync(), i => _premisesCount = i));
            // The premise type count is only needed below to decide whether premises count as
            // created, so it stays local.
            queries.Add((_premiseQueries.CountPremiseTypesAsync(), i => premiseTypeCount = i));
            queries.Add((_lockQueries.GetLockCount(), i => _lockCount = i));
            queries.Add((_onlineDeviceQueries.GetNetworkModuleCount(), i => _onlineDeviceCount = i));
            queries.Add((_lockGroupQueries.GetLockGroupCount(), i => _lockGroupsCount = i));
            queries.Add((_blocklistQueries.GetBlocklistGroupCount(), i => _blocklistGroupsCount = i));
            queries.Add((_deviceQueries.GetDeviceCount(), i => _devicesRequiringProgrammingCount = i));
        }

        if (!HasUserManagePremisesRight)
        {
            AreThereAnyPremisesEnabled = true;
        }

        if (_authorizationProvider.HasRight("ManageProgrammingKeys"))
        {
            queries.Add((_programmingKeyQueries.GetKeyCount(), i => _programmingKeysCount = i));
        }

        // If any query fails, this throws before the loop, so no field is updated from this round.
        await Task.WhenAll(queries.Select(t => t.Task));

        // Every task has completed here, so awaiting each one only unwraps its result; setters run
        // in the order the queries were added.
        foreach ((Task<int> task, Action<int> assign) in queries)
        {
            assign(await task);
        }

        AreThereAnyPremises = _premisesCount > 0;
        // Either premises or premise types count as created; for example, 0 premises and 2 types
        // still shows the manage button and command instead of the create wizard.
        IsPremisesCreated = _premisesCount > 0 || premiseTypeCount > 0;
        ManagePremisesButtonText = IsPremisesCreated ? PremiseStrings.Manage_premises : PremiseStrings.CreatePremisesWizardsFirstPage_StartButton;
        CurrentPremisesButton = IsPremisesCreated ? PremisesManageCommand : PremisesCreateCommand;
        CurrentUserHaveAccessRightsToPrivatePremises = _authorizationProvider.HasRight("ManageRoles")
            && _authorizationProvider.HasRight("ManagePremises");
        // Raised by name so bindings re-read ShowPrivatePremisesButton after the access flag above
        // is set.
        OnPropertyChanged("ShowPrivatePremisesButton");

        // Adding unchangeable info and other link text
        LastSavedCustomerSystemText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");

        // Any count other than 1 takes the plural text, so 0 reads as plural; only 1 uses the
        // single form.
        PremisesLinkText = _premisesCount != 1 ? String.Format(SharedStrings.PremisesWithCount, _premisesCount) : String.Format(SharedStrings.PremisesWithCountSingle, _premisesCount);
        PremisesLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");

        // Role counts are not queried here, so these link texts are always formatted with 0 and
        // the last-saved texts with a dash.
        ManageAdminRolesLinkText = String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_ManageRolesLinkTextPlural, 0);
        ManageAdminRolesLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");
        AssignAdminRolesLinkText = String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_AssignAdminRolesLinkText, 0);
        AssignAdminRolesLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");

        ProgrammingKeysLinkText = _programmingKeysCount != 1
            ? String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_ProgrammingKeysLinkTextPlural, _programmingKeysCount)
            : String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_ProgrammingKeysLinkText, _programmingKeysCount);
        ProgrammingKeysLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");

        LocksLinkText = _lockCount != 1 ? String.Format(SharedStrings.LocksWithCount, _lockCount) : String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_LockLinkText, _lockCount);
        LocksLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");

        OnlineDeviceLinkText = _onlineDeviceCount != 1
            ? String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_OnlineDeviceLinkTextPlural, _onlineDeviceCount)
            : String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_OnlineDeviceLinkText, _onlineDeviceCount);
        // With no network modules counted, the online device link is hidden.
        ShowOnlineDeviceLink = _onlineDeviceCount != 0;

        AccessPointGroupsLinkText = _lockGroupsCount != 1
            ? String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_AccessPointGroupsLinkTextPlural, _lockGroupsCount)
            : String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_AccessPointGroupsLinkText, _lockGroupsCount);
        AccessPointGroupsLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");

        UserRolesLinkText = String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_ManageRolesLinkTextPlural, 0);
        UserRolesLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");
        ManagePrivatePremisesLinkText = String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_PrivatePremisesLinkText, 0);
        ManagePrivatePremisesLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");
        AssignUserRolesLinkText = String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_AssignUserRolesLinkText, 0);
        AssignUserRolesLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");

        // Unlike the links above, a count of 0 or 1 uses the singular text here; plural starts at
        // 2.
        ManageBlocklistGroupsLinkText = _blocklistGroupsCount > 1
            ? String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_BlocklistGrousLinkTextPlural, _blocklistGroupsCount)
            : String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_BlocklistGrousLinkText, _blocklistGroupsCount);
        ManageBlocklistGroupsLastSavedText = String.Format(FrontPageStrings.FrontPage_LastSavedText, String.Empty, "-");
        IsDevicesRequiringProgramming = _devicesRequiringProgrammingCount != 0;
        // Zero gets its own text with no number; 1 and more than 1 pick singular or plural
        // formats.
        if (_devicesRequiringProgrammingCount == 0)
        {
            DevicesRequiringProgramming = FrontPageStrings.FrontPageCustomerSystemSetup_NoDevicesRequiringProgramming;
        }
        else if (_devicesRequiringProgrammingCount == 1)
        {
            DevicesRequiringProgramming = String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_DeviceRequiringProgramming, _devicesRequiringProgrammingCount);
        }
        else
        {
            DevicesRequiringProgramming = String.Format(FrontPageStrings.FrontPageCustomerSystemSetup_DevicesRequiringProgrammingPlural, _devicesRequiringProgrammingCount);
        }
    }

    /// <summary>
    /// Called from the setter generated for AreThereAnyPremises when its value changes, so both
    /// flags follow every change of premise existence.
    /// </summary>
    partial void OnAreThereAnyPremisesChanged(bool value)
    {
        IsThereAnyPremisesAndHasUserManagePremisesRight = value && _authorizationProvider.HasRight("ManageProgrammingKeys");
        // True when the user lacks the manage-premises right or when premises exist; false only
        // for a user holding the right while no premises exist.
        AreThereAnyPremisesEnabled = HasUserManagePremisesRight &&  value || !HasUserManagePremisesRight;
    }
}
