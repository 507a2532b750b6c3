using JaldaTra.Domain.Common;
using JaldaTra.Domain.LockGroups;
using JaldaTra.Domain.Locks.Cylinder.Get;
using JaldaTra.Domain.Locks.Device.Get;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Shared.Locks;
using CreateRelayDto = JaldaTra.Domain.Locks.Create.CreateRelayDto;

namespace JaldaTra.Domain.Locks;

/// <summary>
/// S50 locks and online modules have parallel method sets (tasks, versions, packets, hard packets,
/// states), and relay locks hang off online modules.
/// </summary>
public interface ILocksProvider
{
    Task DeleteOnlineModuleVersion(Guid id, Guid versionId);

    /// <summary>
    /// The string parameters here come in a different order than in UpdateS50Lock (cylinder,
    /// cylinderExtension, serialNumber, timeZoneId, name, placementCode versus name, cylinder,
    /// serialNumber, timeZoneId, …, cylinderExtension). Positional calls can silently swap values,
    /// so named arguments are the safer form. blocklistId may be null, but premisesId is required.
    /// </summary>
    Task<Create.S50LockDto> CreateS50Lock(
        Guid? blocklistId,
        string cylinder,
        string cylinderExtension,
        string serialNumber,
        string timeZoneId,
        string name,
        string placementCode,
        Guid premisesId
        );

    /// <summary>
    /// All four flags are required, so one option cannot be changed without supplying the other
    /// three.
    /// </summary>
    Task<S50LockVersionDto> UpdateS50VersionOptions(
        Guid id,
        Guid versionId,
        bool isAuditTrailCollect,
        bool isFlipFlopped,
        bool isNetworkModuleAuditTrailSaved,
        bool isOnlineOpeningRequired
        );

    /// <summary>
    /// Returns OnlineModuleVersionDto, whereas SetS50LockToPlannedState returns S50LockVersionDto.
    /// </summary>
    Task<OnlineModuleVersionDto> SetOnlineModuleToPlannedState(Guid onlineModuleId, WorkType workType);

    Task<S50LockDto> GetS50Lock(Guid id);

    /// <summary>
    /// Retrieves a S50Lock by its serial number. This can be used to verify if the lock exists in the system or not, and
    /// when the lock is onboarded it is also used to find the correct lock when updates are found regarding the lock version.
    /// </summary>
    /// <param name="serialNumber">The serial number of the lock to retrieve</param>
    /// <returns>The S50 lock</returns>
    Task<S50LockDto> GetS50LockBySerialNumber(string serialNumber);

    /// <summary>
    /// Task listings reuse LockGroupsQueryParameters for paging.
    /// </summary>
    Task<PaginatedResponse<List<LockTaskDto>>> GetS50LockTasks(Guid id, LockGroupsQueryParameters parameters);
    Task<PaginatedResponse<List<LockTaskDto>>> GetOnlineModuleTasks(Guid onlineModuleId, LockGroupsQueryParameters parameters);

    Task SetS50LockTask(Guid id, LockTaskType lockTaskType);
    Task SetOnlineModuleTask(Guid onlineModuleId, LockTaskType lockTaskType);

    /// <summary>
    /// Method to add a lock group
    /// </summary>
    /// <param name="lockGroupParam">Lock group parameter</param>
    Task<PersistedEntity> AddLockGroup(AddOrUpdateLockGroupParameters lockGroupParam);

    /// <summary>
    /// Method to update a lock group
    /// </summary>
    /// <param name="lockGroupId">Lock group id</param>
    /// <param name="lockGroupParam">Lock group parameter</param>
    Task<PersistedEntity> UpdateLockGroup(Guid lockGroupId, AddOrUpdateLockGroupParameters lockGroupParam);

    /// <summary>
    /// Method to delete a lock group
    /// </summary>
    /// <param name="lockGroupId">Lock group id</param>
    Task DeleteLockGroup(Guid lockGroupId);

    Task DeleteLock(Guid lockId);

    /// <summary>
    /// Removes one version of a lock, while DeleteLock removes the lock itself.
    /// </summary>
    Task DeleteS50Version(Guid lockId, Guid versionId);

    /// <summary>
    /// Method to get LockGroups
    /// </summary>
    /// <param name="queryParameters"></param>
    Task<PaginatedResponse<List<LockGroupDto>>> GetLockGroups(LockGroupsQueryParameters queryParameters);

    /// <summary>
    /// Method to get LockGroups by page
    /// </summary>
    /// <param name="queryParameters"></param>
    Task<PaginatedResponse<List<LockGroupDto>>> GetLockGroupsByPagination(LockGroupsQueryParameters queryParameters);

    /// <summary>
    /// This packet is used to retrieve the audit trails stored in a S50 lock.
    /// </summary>
    /// <returns>The audit trail programming packet</returns>
    Task<AuditTrailReadPacketDto> GetAuditTrailReadPacket();
    
    /// <summary>
    /// Retrieve the list of eligible cylinder types (right now only S50 Cylinders)
    /// </summary>
    /// <returns></returns>
    Task<Response<List<CylinderDto>>> GetCylinders();

    /// <summary>
    /// Retrieve device headers, eg. this can be used when onboarding new devices to the customer system. 
    /// </summary>
    /// <param name="queryParameters"></param>
    /// <returns>The device headers of all devices onboarded to the System</returns>
    Task<PaginatedResponse<List<DeviceHeaderDto>>> GetDeviceHeaders(
        PaginationQueryParameters queryParameters);

    /// <summary>
    /// Gets all devices that has the capability to send AuditTrails
    /// </summary>
    /// <param name="queryParameters">The query paramters</param>
    /// <returns>All online capable devices</returns>
    Task<PaginatedResponse<List<EligibleDeviceDto>>> GetAuditTrailCapableDeviceHeaders(
        EligibleDevicesQueryParameters queryParameters);

    /// <summary>
    /// Methods to get locks
    /// </summary>
    /// <param name="queryParameters"></param>
    Task<PaginatedResponse<List<LockDto>>> GetLocks(LockQueryParameters queryParameters);

    /// <summary>
    /// Methods to get all locks with optional full name search
    /// </summary>
    /// <param name="queryParameters"></param>
    Task<PaginatedResponse<List<LockDto>>> GetAllLocks(LockQueryParameters queryParameters);

    /// <summary>
    /// PacketDto and PacketDataDto are fetched separately, each keyed by both lock id and version
    /// id.
    /// </summary>
    Task<PacketDto> GetS50ProgrammingPacket(Guid lockId, Guid versionId);

    Task<PacketDataDto> GetS50ProgrammingPacketData(Guid lockId, Guid versionId);

    /// <summary>
    /// Has the same signature as GetDevicesWhichCanBeProgrammed; only the name tells the two apart.
    /// </summary>
    Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetAllDevicesWhichCanBeProgrammed(
        PaginationQueryParameters queryParameters);
    
    Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetDevicesWhichCanBeProgrammed(
        PaginationQueryParameters queryParameters);

    /// <summary>
    /// Retrieves all physical S3/S4 and S5 devices.  
    /// </summary>
    /// <remarks>Used in the Single Device Action</remarks>
    Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetAllDevicesWithoutBlocklist(
        PaginationQueryParameters queryParameters);
    
    /// <summary>
    /// The only device listing that takes blocklist-aware query parameters.
    /// </summary>
    Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetAllDevicesInBlocklist(
        DevicesWithBlocklistQueryParameters queryParameters);

    Task<PaginatedResponse<List<LockBlocklistDto>>> GetBlocklistsByLocks(LockBlocklistQueryParameters lockBlocklistQueryParameters);

    Task AddLockToLockGroup(Guid lockId, Guid lockGroupId);
    Task RemoveLockFromLockGroup(Guid lockId, Guid lockGroupId);

    /// <summary>
    /// The version timestamp is passed as a string alongside the hard packet.
    /// </summary>
    Task SaveS50HardPacket(Guid lockId, Guid versionId, string hardPacket, string versionTimeStamp);

    /// <summary>
    /// Takes only the result string, with no lock or version id beside it.
    /// </summary>
    Task SendProgrammingResult(string result);

    Task<S50LockVersionDto> SetS50LockToPlannedState(Guid lockId, WorkType workType);
    
    /// <summary>
    /// The serial number is sent together with the lock and version ids.
    /// </summary>
    Task SetS50VersionState(Guid lockId, Guid versionId, string serialNumber, DeviceStatus state);

    Task<OnlineModuleDto> GetOnlineModule(Guid id);

    /// <summary>
    /// Get the relay locks for an online module
    /// </summary>
    /// <param name="id">The id of the online module</param>
    /// <returns>A raw relay response, {@see Response<List<RelayLockDto>>}</returns>
    Task<Response<List<RelayLockDto>>> GetOnlineModuleRelayLocks(Guid id);

    /// <summary>
    /// Get the relays for an online module
    /// </summary>
    /// <param name="id">The id of the online module</param>
    /// <returns>A raw relay response, {@see Response<List<RelayDto>>}</returns>
    Task<Response<List<RelayDto>>> GetOnlineModuleRelays(Guid id);

    /// <summary>
    /// Updates an S50 lock.
    /// </summary>
    /// <param name="lockId">The id of the lock</param>
    /// <param name="name">The new name</param>
    /// <param name="cylinder">The physical cylinder placement</param>
    /// <param name="serialNumber">The serial number of the lock</param>
    /// <param name="timeZoneId">The specific time zone of the lock</param>
    /// <param name="premiseId">The location to move the lock</param>
    /// <param name="placementCode">The exact leaf number</param>
    /// <param name="cylinderExtension">The type of extension cylinder</param>
    /// <param name="blocklistId">The id of the blocklistId</param>
    /// <exception cref="ModelSaveValidationException">Invalid data parameters</exception>
    Task<S50LockDto> UpdateS50Lock(
        Guid lockId,
        string name,
        string cylinder,
        string serialNumber,
        string timeZoneId,
        Guid premiseId,
        string placementCode,
        string cylinderExtension,
        Guid? blocklistId);

    /// <summary>
    /// name, cylinder and cylinderExtension are nullable here but required in CreateOnlineModule.
    /// The argument order also differs between the two, so named arguments help avoid swaps.
    /// </summary>
    Task<OnlineModuleDto> UpdateOnlineModule(
        Guid onlineModuleId, 
        Guid networkModuleId,
        string? name, 
        string? cylinder, 
        string? cylinderExtension,
        string serialNumber,
        Guid? blockListId
    );

    Task<OnlineModuleDto> CreateOnlineModule(
        Guid? blocklistId,
        string cylinder, 
        string cylinderExtension,
        string name,
        Guid networkModuleId,
        string serialNumber);

    /// <summary>
    /// Method to create standard relay lock.
    /// </summary>
    /// <param name="onlineModuleId">The Id of the module</param>
    /// <param name="relayId">The Id of the desired relay</param>
    /// <param name="accessTypes">The access types for RFID</param>
    /// <param name="controlDuration">The time in ms for how long the access is open</param>
    /// <param name="mode">The control mode</param>
    /// <param name="name">The name of the lock</param>
    /// <param name="placementCode">The label to put on to the lock</param>
    /// <param name="premiseId">Premise id</param>
    /// <returns></returns>
    Task<RelayDto> CreateRelayLock(Guid onlineModuleId, Guid relayId,
        List<AccessType> accessTypes,
        int controlDuration,
        RelayMode mode,
        string name,
        string placementCode,
        Guid premiseId);
    
    /// <summary>
    /// accessTypes comes last here but third in CreateRelayLock. controlDuration is in milliseconds
    /// per CreateRelayLock's doc, e.g. 3000 keeps access open for 3 s.
    /// </summary>
    Task UpdateRelayLock(
        Guid onlineModuleId, 
        Guid lockId,
        int controlDuration, 
        RelayMode controlMode, 
        string name, 
        string placementCode, 
        Guid premiseId,
        List<AccessType> accessTypes);

    /// <summary>
    /// relayNumber is a plain int; this contract sets no range on it.
    /// </summary>
    Task<RelayDto> CreateRelay(Guid onlineModuleId, DesiredRelayMode desiredState, string name, int relayNumber);
    
    Task DeleteOnlineModule(Guid id);
    
    Task SetOnlineModuleVersionState(Guid onlineModuleId, Guid versionId, string serialNumber, DeviceStatus status);

    Task SaveOnlineModuleHardPacket(Guid onlineModuleId, Guid versionId, string hardPacket, string versionTimeStamp);

    Task<PacketDataDto> GetOnlineModuleProgrammingPacketData(Guid onlineModuleId, Guid versionId);
    
    Task<PacketDto> GetOnlineModuleProgrammingPacket(Guid onlineModuleId, Guid versionId);
    
    /// <summary>
    /// Returns S50LockVersionDto even though the target is an online module version.
    /// </summary>
    Task<S50LockVersionDto> UpdateOnlineModuleVersionOptions(Guid onlineModuleId, Guid versionId, bool isAuditTrailCollected, bool isFlipFlopped,
        bool isNetworkModuleAuditTrailSaved, bool isOnlineOpeningRequired);

    /// <summary>
    /// These durations are in seconds, e.g. 5 means five seconds. By contrast, relay-lock
    /// controlDuration is in milliseconds, where the same span is 5000.
    /// </summary>
    Task CreateBasicRelayControls(Guid onlineModuleId, Guid versionId, RelayControlMode mode,
        ExternalRelayConnectionMode externalRelayConnectionMode, int externalRelayControlDurationSeconds,
        int k1RelayControlDurationSeconds, int k2RelayControlDurationSeconds);
    
    /// <summary>
    /// Same signature as CreateBasicRelayControls.
    /// </summary>
    Task UpdateBasicRelayControls(Guid onlineModuleId, Guid versionId, RelayControlMode mode,
        ExternalRelayConnectionMode externalRelayConnectionMode, int externalRelayControlDurationSeconds,
        int k1RelayControlDurationSeconds, int k2RelayControlDurationSeconds);
}
