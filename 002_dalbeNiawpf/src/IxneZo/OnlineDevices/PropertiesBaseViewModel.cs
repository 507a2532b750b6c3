/*
 * Loads the relays of one online device into an observable list for display, one title-only entry
 * per item that the lock display service returns. The constructor only stores the services and the
 * device and leaves the list empty, so Initialize must be awaited before the list shows anything.
 * A private helper builds a richer entry from a relay transition and its lock descriptor, adding a
 * status text, an unlock duration and the premises name from the premise queries.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;
using JaldaTra.Application.Premises;
using JaldaTra.Shared.Locks;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.OnlineDevices;

public partial class PropertiesBaseViewModel : dalbeNia.wpf.Common.ObservableValidatorBase
{
    /// <summary>
    /// Set once in the constructor; Initialize queries by the device's Id.
    /// </summary>
    private readonly ILockDisplayService _onlineModuleQueries;
    private readonly IPremiseQueries _premiseQueries;
    private readonly OnlineDevice _onlineDevice;

    /// <summary>
    /// The toolkit generates a Relays property with change notification; items added later are
    /// reported by the collection's own events.
    /// </summary>
    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<RelayListViewModel> _relays;

    public PropertiesBaseViewModel(
        ILockDisplayService onlineModuleQueries,
        IPremiseQueries premiseQueries,
        OnlineDevice onlineDevice)
    {
        _onlineModuleQueries = onlineModuleQueries;
        _premiseQueries = premiseQueries;
        _onlineDevice = onlineDevice;

        // Nothing clears the list, so calling Initialize twice appends a second set of entries.
        Relays = [];
    }

    public virtual async Task Initialize()
    {
        foreach (var relay in await _onlineModuleQueries.GetLockDisplayItems(_onlineDevice.Id))
        {
            // Enumeration stops at the first relay whose number exceeds 10, so relays after it are
            // skipped even if their value is lower.
            if (relay.Priority > 10)
            {
                break;
            }

            // Entries built here carry only the title; RelayHasData stays false, so no lock
            // details are shown.
            Relays.Add(new RelayListViewModel
            {
                RelayHasData = false,
                RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayTitle, relay.Label)
            });
        }
    }

    private async Task<RelayListViewModel> InitRelayListViewModel(RelayTransition relay, RelayLockDescriptor relayLock)
    {
        // Starts as a plain relay entry; the lock branch replaces its title and fills the details.
        RelayListViewModel returnModel = new()
        {
            RelayHasData = false,
            RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayTitle, relay.Label)
        };

        // Lock details apply only when a lock is given and the relay's desired state is state 1.
        if (relayLock != null && relay.SourceState == (RelayState)1)
        {
            returnModel.RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayLockTitle, relay.Label);
            returnModel.RelayHasData = true;
            returnModel.Name = relay.Label;
            returnModel.PlacementCode = relayLock.Tag;
            // The null-conditional leaves PremisesName null when no premise is found for the
            // observer id.
            returnModel.PremisesName = (await _premiseQueries.GetPremiseAsync(relayLock.ObserverId))?.Name;

            returnModel.RelayStatusText = relay.TargetState == (RelayState)1
                ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelayLock
                : NetworkModulesStrings.NetworkModuleProperties_InactiveRelayLock;

            // Shown only in mode 0; a duration of 5 gives "5 s", any other mode leaves it null.
            returnModel.UnlockDuration = relayLock != null && relayLock.Mode == (RelayMode)0
                ? $"{relayLock.Revision} s"
                : null;
            // Only an active lock adds the remote-unlock feature; otherwise nothing is added.
            if (relayLock.IsActive)
            {
                returnModel.Features.Add(OnlineModulesStrings.CanBeRemotelyUnlockedRelayFeature);
            }
        }
        else
        {
            // Without lock details, only the status text changes, chosen from the relay's target
            // state.
            returnModel.RelayStatusText = relay.TargetState == (RelayState)1
                ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelay
                : NetworkModulesStrings.NetworkModuleProperties_InactiveRelay;
        }

        return returnModel;
    }
}
