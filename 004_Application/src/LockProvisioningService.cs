/*
 * Creates, updates and removes lock devices and network modules by sequencing calls to the
 * injected network-module provider, locks provider and key updater, the only state the class
 * holds. CreateDeviceLockAsync picks a path by product code: standalone products get a new N501
 * network module with the online module placed on it, while other products get an N502 online
 * module on an existing network module. Both paths then set options on the module's single
 * version, add basic relay controls, one relay and its relay locks. Other members delete or
 * reassign modules and toggle diagnostics, and a private chain moves a module's newest version
 * back into a planned state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application.OnlineDevices.Diagnostics;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;

internal partial class LockProvisioningService : INetworkModuleClient
{
    /// <summary>
    /// Stores the three collaborators every public method works through; nothing is read from them
    /// here, so each one must be usable before the first call.
    /// </summary>
    public LockProvisioningService(
        JaldaTra.Domain.NetworkModules.INetworkModulesProvider networkModulesProvider,
        JaldaTra.Domain.Locks.ILocksProvider locksProvider,
        IKeyUpdater keyUpdater
    )
    {
        _networkModulesProvider = networkModulesProvider;
        _locksProvider = locksProvider;
        _keyUpdater = keyUpdater;
    }

    private JaldaTra.Domain.NetworkModules.INetworkModulesProvider _networkModulesProvider;
    private JaldaTra.Domain.Locks.ILocksProvider _locksProvider;
    private IKeyUpdater _keyUpdater;
    /// <summary>
    /// Pause, in milliseconds, that UpdateProductCode waits between deleting the online module and
    /// deleting its network module.
    /// </summary>
    private const int RestartWaitMilliseconds = 500;

    /// <summary>
    /// A null public key becomes an empty string, so the DTO never carries null.
    /// </summary>
    private static JaldaTra.Domain.NetworkModules.ServerPinningSettingsDto CreateServerPinningSettings(
        string certificatePublicKey,
        NetworkModulePinningMode pinningMode
    )
    {
        return new JaldaTra.Domain.NetworkModules.ServerPinningSettingsDto(
            certificatePublicKey ?? string.Empty,
            pinningMode
        );
    }

    /// <summary>
    /// The third DTO argument is always an empty string, whatever the caller passes, and each null
    /// address becomes an empty string.
    /// </summary>
    private static JaldaTra.Domain.NetworkModules.NetworkSettingsDto CreateNetworkSettings(
        string defaultGateway,
        string networkMask,
        string staticIpAddress,
        bool useDhcp,
        bool useWirelessNetwork
    )
    {
        return new JaldaTra.Domain.NetworkModules.NetworkSettingsDto(
            defaultGateway ?? string.Empty,
            networkMask ?? string.Empty,
            string.Empty,
            staticIpAddress ?? string.Empty,
            useDhcp,
            useWirelessNetwork
        );
    }

    private static JaldaTra.Domain.NetworkModules.DnsSettingsDto CreateDnsSettings(
        bool useAutomaticDnsResolution,
        string primaryAddress,
        string secondaryAddress
    )
    {
        var dnsSettings = new JaldaTra.Domain.NetworkModules.DnsSettingsDto(
            string.Empty,
            string.Empty,
            useAutomaticDnsResolution
        );

        // With manual resolution, a null address is stored as an empty string rather than null.
        if (!useAutomaticDnsResolution)
        {
            dnsSettings.PrimaryAddress = primaryAddress ?? string.Empty;
            dnsSettings.SecondaryAddress = secondaryAddress ?? string.Empty;
        }

        return dnsSettings;
    }

    /// <summary>
    /// Runs one of two creation paths and then refreshes keys for the premise, if one is given.
    /// Both paths need at least one relay lock parameter, because Max over an empty sequence throws
    /// InvalidOperationException.
    /// </summary>
    public async Task CreateDeviceLockAsync(
        Guid? lockId,
        OnlineDeviceProductCode productCode,
        string name,
        Guid? networkModuleId,
        string serviceLabel,
        ICollection<JaldaTra.Domain.Locks.Create.RelayLockParameters> relayLockParameters,
        int relayNumber,
        Guid? premiseId,
        string token,
        int updateTimeFromMidnightInSeconds,
        bool useNewRelayApi
    )
    {
        // Standalone products need a premise, because their network module is created here and is
        // tied to it; attached products need an existing network module instead.
        if (CylinderOptions.IsStandaloneOnlineDevice(productCode))
        {
            if (!premiseId.HasValue)
            {
                throw new ArgumentNullException("premiseId", "Premise ID cannot be null for N501 device.");
            }

            await CreateStandaloneLockAsync(
                lockId,
                name,
                serviceLabel,
                relayLockParameters,
                relayNumber,
                premiseId.Value,
                token,
                updateTimeFromMidnightInSeconds,
                useNewRelayApi
            );
        }
        else
        {
            await CreateAttachedLockAsync(
                lockId,
                name,
                networkModuleId,
                serviceLabel,
                relayLockParameters,
                relayNumber,
                useNewRelayApi
            );
        }

        // Runs only after creation has finished, so a failure on either path skips the key update.
        if (premiseId.HasValue)
        {
            await _keyUpdater.UpdateKey(premiseId.Value, token);
        }
    }

    /// <summary>
    /// Creates an N500 network module from the caller's settings, refreshes the premise's keys with
    /// the same token, and returns only the new module's id.
    /// </summary>
    public async Task<PersistedEntity> CreateNetworkModuleAsync(
        string serviceLabel,
        bool useAutomaticDnsResolution,
        string primaryDnsAddress,
        string secondaryDnsAddress,
        string name,
        string gatewayAddress,
        string networkMask,
        string ipAddress,
        bool useDHCP,
        Guid premiseId,
        string certificatePublicKey,
        NetworkModulePinningMode pinningMode,
        string token,
        int settingsApplyTime
    )
    {
        // The service label becomes an int only when it parses completely: "12" gives 12, while
        // "A12" or null gives null. The update window is 3 * 60 * 60 = 10800 seconds, that is,
        // three hours from settingsApplyTime.
        var networkModule = await _networkModulesProvider.CreateNetworkModule(
            new JaldaTra.Domain.NetworkModules.Create.CreateNetworkModuleDto(
                AuditTrailCollectionIntervalType.Week,
                CreateDnsSettings(useAutomaticDnsResolution, primaryDnsAddress, secondaryDnsAddress),
                true,
                name,
                CreateNetworkSettings(gatewayAddress, networkMask, ipAddress, useDHCP, false),
                premiseId,
                int.TryParse(serviceLabel, out var serviceLabelInt) ? serviceLabelInt : null,
                CreateServerPinningSettings(certificatePublicKey, pinningMode),
                token,
                NetworkModuleType.N500,
                new JaldaTra.Domain.NetworkModules.Create.UpdateSettingsDto(
                    automaticUpdateInUse: true,
                    updateTimeFromMidnightInSeconds: settingsApplyTime,
                    updateWindowLengthInSeconds: 3 * 60 * 60
                )
            )
        );

        // Runs only after the module exists, so if creation fails the keys are left untouched.
        await _keyUpdater.UpdateKey(premiseId, token);

        return new PersistedEntity() { Id = networkModule.Id };
    }

    public async Task SetNetworkModuleTaskAsync(
        Guid networkModuleId,
        DateTime? dataUploadOn,
        int? auditTrailsUploadIntervalInMinutes,
        int? configurationChangesFilterIntervalInMinutes,
        NetworkModuleTaskType taskType
    )
    {
        await _networkModulesProvider.SetNetworkModuleTask(
            networkModuleId,
            dataUploadOn,
            auditTrailsUploadIntervalInMinutes,
            configurationChangesFilterIntervalInMinutes,
            taskType
        );
    }

    /// <summary>
    /// Marks an online module for clearing rather than deleting it outright, and does nothing for a
    /// module that is not in use.
    /// </summary>
    public async Task DeleteNetworkModule(Guid onlineModuleId)
    {
        OnlineModuleDto onlineModuleDto = await _locksProvider.GetOnlineModule(onlineModuleId);
        // This is read before the InUse check, so a module without exactly one newest version
        // throws even when it is not in use.
        var newestVersion = onlineModuleDto.Versions.Single(v => v.IsNewest);

        if (!onlineModuleDto.InUse)
            return;

        // A pending planned version for any work other than Clear is dropped first, and the module
        // is then read again so the checks below see the version that is now newest.
        if (newestVersion.State == DeviceStatus.Planned && newestVersion.WorkType != WorkType.Clear)
        {
            await _locksProvider.DeleteOnlineModuleVersion(onlineModuleId, newestVersion.Id);
            // Example: the newest version is Planned/Program on top of a Programmed one. That
            // version is deleted, the Programmed version becomes newest, and the check below plans
            // it for Clear.
            newestVersion = (await _locksProvider.GetOnlineModule(onlineModuleId)).Versions.Single(v => v.IsNewest);
        }

        // A version already planned, such as Planned/Clear, is left as it is, so repeated calls
        // add no further versions.
        if (newestVersion.State != DeviceStatus.Planned)
        {
            await _locksProvider.SetOnlineModuleToPlannedState(onlineModuleId, WorkType.Clear);
        }
    }

    public async Task UpdateOnlineModuleAsync(
        Guid onlineModuleId,
        Guid onlineModuleVersionId,
        string applicationId,
        string label,
        string subject,
        string serialNumber,
        Guid? premiseId
    )
    {
        await _locksProvider.UpdateOnlineModule(
            onlineModuleId,
            onlineModuleVersionId,
            applicationId,
            label,
            subject,
            serialNumber,
            premiseId
        );
    }

    /// <summary>
    /// Despite its name, this toggles diagnostics: Inactive activates them and Active deactivates
    /// them, and any other state throws before the provider is called.
    /// </summary>
    public async Task<DiagnosticsActionResult> GetNetworkModule(Guid onlineModuleId, OnlineDevice device)
    {
        DiagnosticsAction action;

        switch (device.Diagnostics)
        {
            case DiagnosticsState.Inactive:
                action = DiagnosticsAction.Activate;
                break;
            case DiagnosticsState.Active:
                action = DiagnosticsAction.Deactivate;
                break;
            default:
                throw new ArgumentOutOfRangeException(
                    "device",
                    $"Unexpected diagnostics status: {device.Diagnostics}"
                );
        }

        // The first result argument is true only when the provider throws IxneZoRestException; any
        // other exception propagates to the caller.
        try
        {
            if (action == DiagnosticsAction.Activate)
            {
                await _networkModulesProvider.ActivateDiagnostics(onlineModuleId);
            }
            else
            {
                await _networkModulesProvider.DeactivateDiagnostics(onlineModuleId);
            }

            return new DiagnosticsActionResult(false, action, device.DeviceType, device.Name);
        }
        catch (IxneZoRestException)
        {
            return new DiagnosticsActionResult(true, action, device.DeviceType, device.Name);
        }
    }

    /// <summary>
    /// In both branches the online module is deleted, but standalone products also lose the network
    /// module that was created for them.
    /// </summary>
    public async Task UpdateProductCode(Guid onlineModuleId, OnlineDeviceProductCode productCode)
    {
        if (CylinderOptions.IsStandaloneOnlineDevice(productCode))
        {
            // The network module id has to be read before the online module is deleted, because it
            // cannot be looked up from the module afterwards.
            OnlineModuleDto onlineModuleDto = await _locksProvider.GetOnlineModule(onlineModuleId);
            var networkModuleId = onlineModuleDto.NetworkModuleId;

            await _locksProvider.DeleteOnlineModule(onlineModuleId);
            // Waits RestartWaitMilliseconds (500 ms) before deleting the network module.
            await Task.Delay(RestartWaitMilliseconds);
            await _networkModulesProvider.DeleteNetworkModule(networkModuleId);
        }
        else
        {
            await _locksProvider.DeleteOnlineModule(onlineModuleId);
        }
    }

    /// <summary>
    /// Moves each online module to the network module, keeping its other fields. INetworkModuleClient
    /// declares it; the first commit left it out of this class.
    /// </summary>
    public async Task AssignModules(Guid networkModuleId, List<Guid> onlineModuleIds)
    {
        // Updates run one at a time in list order. An empty list does nothing, and a duplicate id
        // is updated twice.
        foreach (var onlineModuleId in onlineModuleIds)
        {
            var module = await _locksProvider.GetOnlineModule(onlineModuleId);
            await _locksProvider.UpdateOnlineModule(onlineModuleId, networkModuleId, module.Name, module.Cylinder,
                module.CylinderExtension, module.SerialNumber, module.BlocklistId);
        }
    }

    /// <summary>
    /// Creates an online module on an existing network module with one access-control relay and
    /// its relay locks, as CreateAttachedLockAsync does, with the cylinder, blocklist and audit
    /// trail choice the caller gives. INetworkModuleClient declares it; the first commit left it
    /// out of this class. Parameters are named after what CylinderLockSync passes.
    /// </summary>
    public async Task CreateLockAsync(
        Guid lockId,
        Guid networkModuleId,
        string name,
        string cylinder,
        string cylinderExtension,
        OnlineDeviceProductCode productCode,
        string serialNumber,
        Guid? blocklistId,
        ICollection<JaldaTra.Domain.Locks.Create.RelayLockParameters> relayLockParameters,
        bool isAuditTrailCollected,
        int relayNumber,
        string timeZoneId,
        Guid? premiseId
    )
    {
        // Unlike the private creation paths, there are no basic relay controls here, so an empty
        // relayLockParameters creates no relay locks and does not throw.
        var onlineModule = await _locksProvider.CreateOnlineModule(blocklistId, cylinder, cylinderExtension, name, networkModuleId, serialNumber);
        // Single requires the new module to have exactly one version.
        var onlineModuleVersionId = onlineModule.Versions.Single().Id;

        // Only the first option flag follows the caller, taken from isAuditTrailCollected; the
        // other three are always false.
        await _locksProvider.UpdateOnlineModuleVersionOptions(onlineModule.Id, onlineModuleVersionId, isAuditTrailCollected, false, false, false);

        // The relay name is the lock name with "Relay" appended, so "Door" gives "DoorRelay".
        var relay = await _locksProvider.CreateRelay(onlineModule.Id, DesiredRelayMode.Active, $"{name}Relay", relayNumber);

        // Relay locks are created concurrently, and ToList starts every task before WhenAll waits
        // on them; the first failure surfaces only after all of them finish.
        await Task.WhenAll(
            relayLockParameters
                .Select(rlParams => CreateRelayLock(onlineModule.Id, relay.Id, rlParams.ControlDuration, RelayMode.Relay,
                    rlParams.CanBeOpenedRemotely, rlParams.Name, rlParams.PlacementCode, rlParams.PremiseId))
                .ToList()
        );

        // The second key-updater argument here is timeZoneId.
        if (premiseId.HasValue)
        {
            await _keyUpdater.UpdateKey(premiseId.Value, timeZoneId);
        }
    }

    /// <summary>
    /// Sends the network module's settings again, built as CreateNetworkModuleAsync builds them.
    /// INetworkModuleClient declares it; the first commit left it out of this class. Parameters
    /// are named after what CylinderLockSync passes.
    /// </summary>
    public async Task UpdateNetworkModuleAsync(
        Guid networkModuleId,
        bool useDhcp,
        string ipAddress,
        string networkMask,
        string name,
        string gatewayAddress,
        string primaryDnsAddress,
        string secondaryDnsAddress,
        bool useAutomaticDnsResolution,
        Guid premiseId,
        string serviceLabel,
        NetworkModulePinningMode pinningMode,
        string timeZoneId,
        string certificatePublicKey,
        int settingsApplyTime
    )
    {
        // Builds the same DTO shape as CreateNetworkModuleAsync, with a fixed N500 type and weekly
        // audit interval, but timeZoneId goes in the position where CreateNetworkModuleAsync
        // passes its token.
        await _networkModulesProvider.UpdateNetworkModule(
            networkModuleId,
            new JaldaTra.Domain.NetworkModules.Create.CreateNetworkModuleDto(
                AuditTrailCollectionIntervalType.Week,
                CreateDnsSettings(useAutomaticDnsResolution, primaryDnsAddress, secondaryDnsAddress),
                true,
                name,
                CreateNetworkSettings(gatewayAddress, networkMask, ipAddress, useDhcp, false),
                premiseId,
                int.TryParse(serviceLabel, out var serviceLabelInt) ? serviceLabelInt : null,
                CreateServerPinningSettings(certificatePublicKey, pinningMode),
                timeZoneId,
                NetworkModuleType.N500,
                new JaldaTra.Domain.NetworkModules.Create.UpdateSettingsDto(
                    automaticUpdateInUse: true,
                    updateTimeFromMidnightInSeconds: settingsApplyTime,
                    updateWindowLengthInSeconds: 3 * 60 * 60
                )
            )
        );
    }

    /// <summary>
    /// Creates the N501 network module first, because the online module must reference its id, and
    /// then builds the online module, relay controls, relay and relay locks in that order.
    /// </summary>
    private async Task CreateStandaloneLockAsync(
        Guid? lockId,
        string name,
        string serviceLabel,
        ICollection<JaldaTra.Domain.Locks.Create.RelayLockParameters> relayLockParameters,
        int relayNumber,
        Guid premiseId,
        string token,
        int updateTimeFromMidnightInSeconds,
        bool useNewRelayApi
    )
    {
        // Settings are fixed rather than taken from the caller: automatic DNS, DHCP and the
        // wireless flag on, empty addresses, and no server pinning.
        var networkModule = await _networkModulesProvider.CreateNetworkModule(
            new JaldaTra.Domain.NetworkModules.Create.CreateNetworkModuleDto(
                AuditTrailCollectionIntervalType.Week,
                new JaldaTra.Domain.NetworkModules.DnsSettingsDto(string.Empty, string.Empty, true),
                true,
                name,
                new JaldaTra.Domain.NetworkModules.NetworkSettingsDto(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    true,
                    true
                ),
                premiseId,
                int.TryParse(serviceLabel, out var serviceLabelInt) ? serviceLabelInt : null,
                new JaldaTra.Domain.NetworkModules.ServerPinningSettingsDto(
                    string.Empty,
                    NetworkModulePinningMode.None
                ),
                token,
                NetworkModuleType.N501,
                new JaldaTra.Domain.NetworkModules.Create.UpdateSettingsDto(
                    automaticUpdateInUse: true,
                    updateTimeFromMidnightInSeconds: updateTimeFromMidnightInSeconds,
                    updateWindowLengthInSeconds: 3 * 60 * 60
                )
            )
        );

        // The lockId becomes the first CreateOnlineModule argument, the literal "N501" the second,
        // and serviceLabel the last.
        var onlineModule = await _locksProvider.CreateOnlineModule(
            lockId,
            "N501",
            string.Empty,
            name,
            networkModule.Id,
            serviceLabel
        );

        // Single throws unless the new module has exactly one version, which all later calls here
        // use.
        var onlineModuleVersionId = onlineModule.Versions.Single().Id;

        // useNewRelayApi drives both the first and the third option flag; the other two are always
        // false.
        await _locksProvider.UpdateOnlineModuleVersionOptions(
            onlineModule.Id,
            onlineModuleVersionId,
            useNewRelayApi,
            false,
            useNewRelayApi,
            false
        );

        // Both duration arguments take the largest ControlDuration, for example 3 for durations
        // {3, 5, 2}... correction: for durations {3, 5, 2} both take 5. An empty collection throws
        // InvalidOperationException at this point, after the network module and online module have
        // already been created.
        await _locksProvider.CreateBasicRelayControls(
            onlineModule.Id,
            onlineModuleVersionId,
            RelayControlMode.Unknown,
            ExternalRelayConnectionMode.Unknown,
            8,
            relayLockParameters.Max(x => x.ControlDuration),
            relayLockParameters.Max(x => x.ControlDuration)
        );

        var relay = await _locksProvider.CreateRelay(
            onlineModule.Id,
            DesiredRelayMode.Active,
            $"{name}Relay",
            relayNumber
        );

        // Each relay lock hangs off the single relay created just above, and all of them are
        // created concurrently.
        await Task.WhenAll(
            relayLockParameters
                .Select(rlParams =>
                    CreateRelayLock(
                        onlineModule.Id,
                        relay.Id,
                        rlParams.ControlDuration,
                        RelayMode.Relay,
                        rlParams.CanBeOpenedRemotely,
                        rlParams.Name,
                        rlParams.PlacementCode,
                        rlParams.PremiseId
                    )
                )
                .ToList()
        );
    }

    /// <summary>
    /// Attaches an N502 online module to an existing network module, following the same steps as
    /// the standalone path after its network module is created.
    /// </summary>
    private async Task CreateAttachedLockAsync(
        Guid? lockId,
        string name,
        Guid? networkModuleId,
        string serviceLabel,
        ICollection<JaldaTra.Domain.Locks.Create.RelayLockParameters> relayLockParameters,
        int relayNumber,
        bool useNewRelayApi
    )
    {
        // This check runs before any provider call, so a missing id creates nothing.
        if (!networkModuleId.HasValue)
        {
            throw new ArgumentNullException(nameof(networkModuleId), "Network module ID cannot be null.");
        }

        var onlineModule = await _locksProvider.CreateOnlineModule(
            lockId,
            "N502",
            string.Empty,
            name,
            networkModuleId.Value,
            serviceLabel
        );

        var onlineModuleVersionId = onlineModule.Versions.Single().Id;

        await _locksProvider.UpdateOnlineModuleVersionOptions(
            onlineModule.Id,
            onlineModuleVersionId,
            useNewRelayApi,
            false,
            useNewRelayApi,
            false
        );

        // The largest ControlDuration is used for both duration arguments; an empty collection
        // throws here, after the online module and its options have already been written.
        await _locksProvider.CreateBasicRelayControls(
            onlineModule.Id,
            onlineModuleVersionId,
            RelayControlMode.Unknown,
            ExternalRelayConnectionMode.Unknown,
            8,
            relayLockParameters.Max(x => x.ControlDuration),
            relayLockParameters.Max(x => x.ControlDuration)
        );

        var relay = await _locksProvider.CreateRelay(
            onlineModule.Id,
            DesiredRelayMode.Active,
            $"{name}Relay",
            relayNumber
        );

        await Task.WhenAll(
            relayLockParameters
                .Select(rlParams =>
                    CreateRelayLock(
                        onlineModule.Id,
                        relay.Id,
                        rlParams.ControlDuration,
                        RelayMode.Relay,
                        rlParams.CanBeOpenedRemotely,
                        rlParams.Name,
                        rlParams.PlacementCode,
                        rlParams.PremiseId
                    )
                )
                .ToList()
        );
    }

    /// <summary>
    /// Maps the flag to access types and passes everything else unchanged to the locks provider; it
    /// returns that task without awaiting it.
    /// </summary>
    private Task CreateRelayLock(
        Guid onlineModuleId,
        Guid relayId,
        int controlDuration,
        RelayMode relayMode,
        bool canBeOpenedRemotely,
        string name,
        string placementCode,
        Guid premiseId
    )
    {
        return _locksProvider.CreateRelayLock(
            onlineModuleId,
            relayId,
            ConvertToAccessTypes(canBeOpenedRemotely),
            controlDuration,
            relayMode,
            name,
            placementCode,
            premiseId
        );
    }

    /// <summary>
    /// Key is always included. Remote is added when remote opening is allowed, giving [Key] or
    /// [Key, Remote].
    /// </summary>
    private List<AccessType> ConvertToAccessTypes(bool isRemotelyControllable)
    {
        List<AccessType> accessTypes = [AccessType.Key];

        if (isRemotelyControllable)
        {
            accessTypes.Add(AccessType.Remote);
        }

        return accessTypes;
    }

    /// <summary>
    /// Rewrites a network module with its stored settings, but with a new name, premise, service
    /// label, token and update time. It returns null when the update time is unchanged; otherwise
    /// it moves the linked online module's newest version into a planned state and returns it.
    /// </summary>
    private async Task<OnlineModuleVersionDto> EnsureOnlineModuleVersionAsync(
        Guid networkModuleId,
        string name,
        Guid premiseId,
        string token,
        string serviceLabel,
        int updateTimeFromMidnightInSeconds
    )
    {
        var networkModule = await _networkModulesProvider.GetNetworkModule(networkModuleId);

        if (networkModule is null)
        {
            // An unknown id stops the method before anything is written.
            throw new InvalidOperationException($"Network module with ID {networkModuleId} not found.");
        }

        // Automatic updates are always switched on and the window is always three hours, whatever
        // the module stored before.
        await _networkModulesProvider.UpdateNetworkModule(
            networkModuleId,
            new JaldaTra.Domain.NetworkModules.Create.CreateNetworkModuleDto(
                networkModule.AuditTrailCollectionInterval,
                CreateDnsSettings(
                    networkModule.DnsSettings.UseAutomaticDnsResolution,
                    networkModule.DnsSettings.PrimaryAddress,
                    networkModule.DnsSettings.SecondaryAddress
                ),
                networkModule.IsActive,
                name,
                CreateNetworkSettings(
                    networkModule.NetworkSettings.DefaultGateway,
                    networkModule.NetworkSettings.NetworkMask,
                    networkModule.NetworkSettings.StaticIpAddress,
                    networkModule.NetworkSettings.UseDhcp,
                    networkModule.NetworkSettings.UseWirelessNetwork
                ),
                premiseId,
                int.TryParse(serviceLabel, out var serviceLabelInt) ? serviceLabelInt : null,
                CreateServerPinningSettings(
                    networkModule.ServerPinningSettings.CertificatePublicKey,
                    networkModule.ServerPinningSettings.PinningMode
                ),
                token,
                networkModule.Type,
                new JaldaTra.Domain.NetworkModules.Create.UpdateSettingsDto(
                    automaticUpdateInUse: true,
                    updateTimeFromMidnightInSeconds: updateTimeFromMidnightInSeconds,
                    updateWindowLengthInSeconds: 3 * 60 * 60
                )
            )
        );

        // The comparison uses the module read before the update, so it sees the old time. For
        // example, stored 7200 and new 7200 returns null, while new 3600 goes on to replan the
        // module.
        if (networkModule.UpdateSettings.UpdateTimeFromMidnightInSeconds == updateTimeFromMidnightInSeconds)
        {
            return null;
        }

        // Only the first attached device of type OnlineModule that has an id is used; if no such
        // device is linked, an exception is thrown after the settings update has already gone
        // through.
        var attachedDevice = networkModule.AttachedDevices.FirstOrDefault(d => d.Type == OnlineDeviceType.OnlineModule);

        if (attachedDevice is null || !attachedDevice.OnlineModuleId.HasValue)
        {
            throw new InvalidOperationException("No linked online modules found.");
        }

        OnlineModuleDto onlineModuleDto = await _locksProvider.GetOnlineModule(attachedDevice.OnlineModuleId.Value);

        return await GetLatestVersionAsync(onlineModuleDto);
    }

    /// <summary>
    /// Single throws unless exactly one version is marked newest.
    /// </summary>
    private async Task<OnlineModuleVersionDto> GetLatestVersionAsync(OnlineModuleDto onlineModuleDto)
    {
        var newestVersion = onlineModuleDto.Versions.Single(v => v.IsNewest);

        return await SetOnlineModuleStateAsync(newestVersion, onlineModuleDto.Id, onlineModuleDto.InUse);
    }

    /// <summary>
    /// Returns a planned version: it reuses an existing one where possible and otherwise asks the
    /// provider to create one.
    /// </summary>
    private async Task<OnlineModuleVersionDto> SetOnlineModuleStateAsync(
        OnlineModuleVersionDto existingOnlineModuleVersionDto,
        Guid onlineModuleId,
        bool inUse
    )
    {
        if (existingOnlineModuleVersionDto.State == DeviceStatus.Planned)
        {
            // A planned Clear is swapped for a planned Program, and the new version from the
            // provider is returned.
            if (existingOnlineModuleVersionDto.WorkType == WorkType.Clear)
            {
                await _locksProvider.DeleteOnlineModuleVersion(onlineModuleId, existingOnlineModuleVersionDto.Id);
                return await _locksProvider.SetOnlineModuleToPlannedState(onlineModuleId, WorkType.Program);
            }

            // A planned Program or Utilize version is returned unchanged, without any provider
            // call.
            return existingOnlineModuleVersionDto;
        }

        WorkType toWorkType = WorkType.Program;

        // Only a Programmed module that is not in use gets Utilize; every other state that is not
        // Planned gets Program.
        if (existingOnlineModuleVersionDto.State == DeviceStatus.Programmed && !inUse)
        {
            toWorkType = WorkType.Utilize;
        }

        return await _locksProvider.SetOnlineModuleToPlannedState(onlineModuleId, toWorkType);
    }
}
