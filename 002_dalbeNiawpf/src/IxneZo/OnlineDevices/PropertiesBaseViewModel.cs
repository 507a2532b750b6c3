using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;
using JaldaTra.Application.Premises;
using JaldaTra.Shared.Locks;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.OnlineDevices;

public partial class PropertiesBaseViewModel : Common.ObservableValidatorBase
{
    private readonly j8 _onlineModuleQueries;
    private readonly IPremiseQueries _premiseQueries;
    private readonly i5 _onlineDevice;

    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<RelayListViewModel> _relays;

    public PropertiesBaseViewModel(
        j8 onlineModuleQueries,
        IPremiseQueries premiseQueries,
        i5 onlineDevice)
    {
        _onlineModuleQueries = onlineModuleQueries;
        _premiseQueries = premiseQueries;
        _onlineDevice = onlineDevice;

        // Starts empty so Initialize can only append; it never clears, so calling it twice lists
        // each relay twice.
        Relays = [];
    }

    public virtual async Task Initialize()
    {
        foreach (var relay in await _onlineModuleQueries.n(_onlineDevice.o7()))
        {
            // Enumeration stops at the first relay whose a() exceeds 10, so relays after it are
            // skipped even if their value is lower.
            if (relay.a() > 10)
            {
                break;
            }

            // Each entry here carries only the relay title, with no lock details.
            Relays.Add(new RelayListViewModel
            {
                RelayHasData = false,
                RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayTitle, relay.c())
            });
        }
    }

    private async Task<RelayListViewModel> InitRelayListViewModel(kc relay, kd relayLock)
    {
        RelayListViewModel returnModel = new()
        {
            RelayHasData = false,
            RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayTitle, relay.c())
        };

        // Lock details apply only when a lock is given and f() is state 1.
        if (relayLock != null && relay.f() == (RelayState)1)
        {
            returnModel.RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayLockTitle, relay.c());
            returnModel.RelayHasData = true;
            returnModel.Name = relay.d();
            returnModel.PlacementCode = relayLock.c();
            returnModel.PremisesName = (await _premiseQueries.o4(relayLock.b())).d();

            returnModel.RelayStatusText = relay.b() == (RelayState)1
                ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelayLock
                : NetworkModulesStrings.NetworkModuleProperties_InactiveRelayLock;

            // Shown only in mode 0; a k() of 5 gives "5 s", any other mode leaves it null.
            returnModel.UnlockDuration = relayLock != null && relayLock.j() == (RelayMode)0
                ? $"{relayLock.k()} s"
                : null;
            if (relayLock.m())
            {
                returnModel.Features.Add(OnlineModulesStrings.CanBeRemotelyUnlockedRelayFeature);
            }
        }
        else
        {
            // Without lock details, the plain relay status texts are used.
            returnModel.RelayStatusText = relay.b() == (RelayState)1
                ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelay
                : NetworkModulesStrings.NetworkModuleProperties_InactiveRelay;
        }

        return returnModel;
    }
}
