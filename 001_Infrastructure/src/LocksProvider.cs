/*
 * Implements lock management over HTTP: relays, basic relay controls, online modules, S50 locks
 * and their versions, programming packets, device tasks, lock groups and blocklist views each map
 * to one request on a versioned locks API. Every method gets a gateway from the inherited
 * GetGateway, builds a route that starts with api/v and EndpointInfo.Version, and sends either a
 * DTO built from its arguments or a query. List calls either go through the inherited GetPageAsync
 * helper or send one GET with the query parameter object's string form appended after a question
 * mark. Version-level calls take both a device id and a version id, and storing and reading a
 * version's packet use the same route with different HTTP verbs.
 */
using JaldaTra.Domain.Common;
using Microsoft.Extensions.Caching.Memory;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Domain.Locks.Cylinder.Get;
using JaldaTra.Domain.Locks.Device.Get;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Domain.Locks.LogicalLock;
using JaldaTra.Domain.Locks.Update;
using JaldaTra.Domain.LockGroups;
using JaldaTra.Domain.Programming;
using JaldaTra.Shared.Locks;


/// <summary>
/// Holds no fields of its own; all transport comes from the PageQueryClient base, so every member
/// here is only a route and a payload shape.
/// </summary>
internal class LocksProvider : PageQueryClient, ILocksProvider
{
    /// <summary>
    /// The endpoint client provider goes straight to the base class, which is where GetGateway and
    /// GetPageAsync get their connection.
    /// </summary>
    public LocksProvider(IEndpointClientProvider endpointClientProvider) : base(endpointClientProvider) { }

    /// <summary>
    /// The relay being updated is named in the route by lockId, and the request is a POST rather
    /// than a PUT; any response body is ignored.
    /// </summary>
    public async Task UpdateRelayLock(Guid onlineModuleId, Guid lockId, int controlDuration, RelayMode controlMode, string name, string placementCode, Guid premiseId, List<AccessType> accessTypes) 
    {
        await GetGateway()
            .PostAsync($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/relays/{lockId}", new UpdateRelayLockDto(accessTypes, controlDuration, controlMode, name, placementCode, premiseId));
    }

    /// <summary>
    /// Unlike UpdateRelayLock, the relay id travels in the request body and the route points at the
    /// relay-locks collection. The created relay comes back deserialized as a RelayDto.
    /// </summary>
    public async Task<RelayDto> CreateRelayLock(Guid onlineModuleId, Guid relayId, List<AccessType> accessTypes, int controlDuration, RelayMode mode, string name, string placementCode, Guid premiseId)
    {
        return await GetGateway()
            .PostTypedAsync<RelayDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/relay-locks", new CreateRelayLockDto(accessTypes, controlDuration, mode, name, placementCode, premiseId, relayId));
    }

    /// <summary>
    /// The three durations pass through unchanged into the DTO, in the order the
    /// CreateBasicRelayControlDto constructor expects, which differs from no argument here but must
    /// stay aligned if either side is reordered.
    /// </summary>
    public Task CreateBasicRelayControls(Guid onlineModuleId, Guid versionId, RelayControlMode mode, ExternalRelayConnectionMode externalRelayConnectionMode, int externalRelayControlDurationSeconds, int k1RelayControlDurationSeconds, int k2RelayControlDurationSeconds) =>
        GetGateway().PostAsync($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/versions/{versionId}/basic-relay-controls", new CreateBasicRelayControlDto(mode, externalRelayConnectionMode, externalRelayControlDurationSeconds, k1RelayControlDurationSeconds, k2RelayControlDurationSeconds));

    /// <summary>
    /// Uses the same route and the same CreateBasicRelayControlDto as the create call. A typed
    /// RelayDto response is requested, but the method returns a plain Task, so callers can only
    /// await completion and cannot read that result.
    /// </summary>
    public Task UpdateBasicRelayControls(Guid onlineModuleId, Guid versionId, RelayControlMode mode, ExternalRelayConnectionMode externalRelayConnectionMode, int externalRelayControlDurationSeconds, int k1RelayControlDurationSeconds, int k2RelayControlDurationSeconds) =>
        GetGateway().PostTypedAsync<RelayDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/versions/{versionId}/basic-relay-controls", new CreateBasicRelayControlDto(mode, externalRelayConnectionMode, externalRelayControlDurationSeconds, k1RelayControlDurationSeconds, k2RelayControlDurationSeconds));

    /// <summary>
    /// The relay number and desired mode are passed as given; nothing here checks the number's
    /// range.
    /// </summary>
    public async Task<RelayDto> CreateRelay(Guid onlineModuleId, DesiredRelayMode desiredState, string name, int relayNumber)
    {
        return await GetGateway()
            .PostTypedAsync<RelayDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/relays", new CreateRelayDto(desiredState, name, relayNumber));
    }

    /// <summary>
    /// Both online-module list calls wrap the list in a Response envelope and send one GET, with no
    /// paging parameters.
    /// </summary>
    public Task<Response<List<RelayLockDto>>> GetOnlineModuleRelayLocks(Guid id) =>
        GetGateway().GetAsync<Response<List<RelayLockDto>>>($"api/v{EndpointInfo.Version}/locks/online-modules/{id}/relay-locks");

    public Task<Response<List<RelayDto>>> GetOnlineModuleRelays(Guid id)
    {
        return GetGateway()
           .GetAsync<Response<List<RelayDto>>>($"api/v{EndpointInfo.Version}/locks/online-modules/{id}/relays");
    }

    /// <summary>
    /// Removes one version of an online module; the module itself is removed by DeleteOnlineModule
    /// instead.
    /// </summary>
    public async Task DeleteOnlineModuleVersion(Guid id, Guid versionId)
    {
        await GetGateway()
            .DeleteAsync($"api/v{EndpointInfo.Version}/locks/online-modules/{id}/versions/{versionId}");
    }

    /// <summary>
    /// This route starts with a slash, unlike most routes here; the work type is the only body
    /// field, and the server returns the version that was put into the planned state.
    /// </summary>
    public Task<OnlineModuleVersionDto> SetOnlineModuleToPlannedState(Guid onlineModuleId, WorkType workType) =>
        GetGateway().PostTypedAsync<OnlineModuleVersionDto>($"/api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/set-to-planned-state", new SetLockToPlannedStateDto { WorkType = workType});
    
    /// <summary>
    /// Sits under the programming area rather than locks, and the result is sent as an opaque
    /// string.
    /// </summary>
    public Task SendProgrammingResult(string result) =>
        GetGateway().PostAsync($"api/v{EndpointInfo.Version}/programming/result", new ProgrammingResultDto { Result = result });

    /// <summary>
    /// Posts to the same route that GetS50ProgrammingPacket reads with GET, so the hard packet and
    /// its version timestamp stored here belong to exactly that lock and version pair.
    /// </summary>
    public Task SaveS50HardPacket(Guid lockId, Guid versionId, string hardPacket, string versionTimeStamp) =>
        GetGateway().PostAsync($"api/v{EndpointInfo.Version}/locks/s50s/{lockId}/versions/{versionId}", new ProgrammingPacketDto { HardPacket = hardPacket, VersionTimeStamp = versionTimeStamp });

    public Task<PacketDto> GetS50ProgrammingPacket(Guid lockId, Guid versionId) =>
        GetGateway().GetAsync<PacketDto>($"api/v{EndpointInfo.Version}/locks/s50s/{lockId}/versions/{versionId}");
    /// <summary>
    /// Online-module counterpart of GetS50ProgrammingPacket, reading the packet from the route that
    /// SaveOnlineModuleHardPacket writes to.
    /// </summary>
    public Task<PacketDto> GetOnlineModuleProgrammingPacket(Guid onlineModuleId, Guid versionId) =>
        GetGateway().GetAsync<PacketDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/versions/{versionId}");

    /// <summary>
    /// Because this method is not async, the null check throws straight at the call site instead of
    /// through the returned task, and no request is made.
    /// </summary>
    public Task<PaginatedResponse<List<LockDto>>> GetLocks(LockQueryParameters queryParameters)
    {
        if (queryParameters == null)
            throw new ArgumentNullException($"{nameof(queryParameters)} cannot be null.");

        // The query string is whatever queryParameters produces when it is interpolated, so paging
        // and filter encoding depend on that type's string conversion.
        return GetGateway()
            .GetAsync<PaginatedResponse<List<LockDto>>>($"api/v{EndpointInfo.Version}/locks/locks?{queryParameters}");
    }

    /// <summary>
    /// Queues a task of the given type for an online module; SetS50LockTask is the same call for
    /// S50 locks.
    /// </summary>
    public Task SetOnlineModuleTask(Guid onlineModuleId, LockTaskType lockTaskType)
    {
        return GetGateway()
            .PostAsync($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/tasks", new LockTaskDto { Type = lockTaskType});
    }

    /// <summary>
    /// The parameters may be null and are forwarded as they are to GetPageAsync, which decides how
    /// a missing parameter set is paged.
    /// </summary>
    public Task<PaginatedResponse<List<LockTaskDto>>> GetOnlineModuleTasks(Guid onlineModuleId, LockGroupsQueryParameters? parameters) =>
        GetPageAsync<LockTaskDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/tasks", parameters);

    public Task SetS50LockTask(Guid id, LockTaskType lockTaskType)
    {
        return GetGateway()
            .PostAsync($"api/v{EndpointInfo.Version}/locks/s50s/{id}/tasks", new LockTaskDto { Type = lockTaskType });
    }

    /// <summary>
    /// The serial number is part of the route path, not a query parameter.
    /// </summary>
    public Task<S50LockDto> GetS50LockBySerialNumber(string serialNumber) =>
       GetGateway()
            .GetAsync<S50LockDto>($"api/v{EndpointInfo.Version}/locks/s50s/serial-number/{serialNumber}");

    public Task<PaginatedResponse<List<LockTaskDto>>> GetS50LockTasks(Guid id, LockGroupsQueryParameters? parameters) =>
        GetPageAsync<LockTaskDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/s50s/{id}/tasks", parameters);

    /// <summary>
    /// The blocklist id is nullable and is placed in the DTO as given, so a module can be created
    /// without a blocklist.
    /// </summary>
    public async Task<OnlineModuleDto> CreateOnlineModule(Guid? blocklistId, string cylinder, string cylinderExtension, string name, Guid networkModuleId, string serialNumber) => await GetGateway()
            .PostTypedAsync<OnlineModuleDto>($"api/v{EndpointInfo.Version}/locks/online-modules", new CreateOnlineModuleDto(blocklistId, cylinder, cylinderExtension, name, networkModuleId, serialNumber));

    public async Task DeleteOnlineModule(Guid id)
    {
        await GetGateway()
            .DeleteAsync($"api/v{EndpointInfo.Version}/locks/online-modules/{id}");
    }

    /// <summary>
    /// Unlike SetS50VersionState, no state is rejected here before sending. The typed
    /// OnlineModuleDto response is requested but not exposed, because the method returns a plain
    /// Task.
    /// </summary>
    public Task SetOnlineModuleVersionState(Guid onlineModuleId, Guid versionId, string serialNumber, DeviceStatus status)
    {
        return GetGateway()
            .PostTypedAsync<OnlineModuleDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/versions/{versionId}/state", new SetLockStateDto { SerialNumber = serialNumber, State = status });
    }

    /// <summary>
    /// Online-module counterpart of SaveS50HardPacket, posting the packet and timestamp to the
    /// route that GetOnlineModuleProgrammingPacket reads.
    /// </summary>
    public Task SaveOnlineModuleHardPacket(Guid onlineModuleId, Guid versionId, string hardPacket, string versionTimeStamp)
    {
        return GetGateway()
            .PostAsync($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/versions/{versionId}", new ProgrammingPacketDto { HardPacket = hardPacket, VersionTimeStamp = versionTimeStamp });
    }

    /// <summary>
    /// Reads the programming-packet data sub-resource of a version, which is a separate route from
    /// the packet itself.
    /// </summary>
    public Task<PacketDataDto> GetOnlineModuleProgrammingPacketData(Guid onlineModuleId, Guid versionId) =>
        GetGateway().GetAsync<PacketDataDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/versions/{versionId}/programming-packet/data");

    /// <summary>
    /// Paging of audit-trail-capable devices is left entirely to GetPageAsync.
    /// </summary>
    public Task<PaginatedResponse<List<EligibleDeviceDto>>> GetAuditTrailCapableDeviceHeaders(EligibleDevicesQueryParameters queryParameters) =>
        GetPageAsync<EligibleDeviceDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/devices/audit-trail-capable", queryParameters);

    /// <summary>
    /// Hits the locks/all route through GetPageAsync, whereas GetLocks sends one GET to the plain
    /// locks route with its own query string.
    /// </summary>
    public Task<PaginatedResponse<List<LockDto>>> GetAllLocks(LockQueryParameters queryParameters) =>
        GetPageAsync<LockDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/locks/all", queryParameters);

    /// <summary>
    /// S50 counterpart of SetOnlineModuleToPlannedState, also with a leading slash on its route,
    /// returning the S50 version that was planned.
    /// </summary>
    public Task<S50LockVersionDto> SetS50LockToPlannedState(Guid lockId, WorkType workType) =>
        GetGateway().PostTypedAsync<S50LockVersionDto>($"/api/v{EndpointInfo.Version}/locks/s50s/{lockId}/set-to-planned-state", new SetLockToPlannedStateDto { WorkType = workType });

    public Task DeleteS50Version(Guid lockId, Guid versionId) =>
        GetGateway()
            .DeleteAsync($"api/v{EndpointInfo.Version}/locks/s50s/{lockId}/versions/{versionId}");

    /// <summary>
    /// Checks for null before calling GetPageAsync, so a missing parameter set fails at once with
    /// ArgumentNullException.
    /// </summary>
    public Task<PaginatedResponse<List<LockGroupDto>>> GetLockGroups(LockGroupsQueryParameters queryParameters)
    {
        if (queryParameters == null)
            throw new ArgumentNullException($"{nameof(queryParameters)} cannot be null.");

        return GetPageAsync<LockGroupDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/lock-groups", queryParameters);
    }

    /// <summary>
    /// Same null rule as GetLockGroups, but it builds the query string itself and sends exactly one
    /// GET instead of using GetPageAsync.
    /// </summary>
    public Task<PaginatedResponse<List<LockGroupDto>>> GetLockGroupsByPagination(LockGroupsQueryParameters queryParameters)
    {
        if (queryParameters == null)
        {
            throw new ArgumentNullException($"{nameof(queryParameters)}");
        }

        return GetGateway()
            .GetAsync<PaginatedResponse<List<LockGroupDto>>>($"api/v{EndpointInfo.Version}/locks/lock-groups?{queryParameters}");
    }

    public Task<S50LockDto> CreateS50Lock(Guid? blocklistId, string cylinder, string cylinderExtension, string serialNumber, string timeZoneId, string name, string placementCode, Guid premisesId)
    {
        // Splits the arguments into lock-level fields (placement code, premises, name) and a
        // nested device DTO (cylinder extension, serial number, time zone, blocklist, cylinder).
        // The positional order of both constructors differs from this method's parameter order, so
        // each argument must match its constructor slot.
        var createS50 = new CreateS50LockDto(placementCode, premisesId, name, new CreateS50LockDeviceDto(cylinderExtension, serialNumber, timeZoneId, blocklistId, cylinder));

        return GetGateway()
            .PostTypedAsync<S50LockDto>($"api/v{EndpointInfo.Version}/locks/s50s", createS50);
    }

    /// <summary>
    /// Replaces the version options with a PUT; the four flags map one to one onto
    /// UpdateVersionOptionsDto and the updated version comes back.
    /// </summary>
    public Task<S50LockVersionDto> UpdateS50VersionOptions(Guid id, Guid versionId, bool isAuditTrailCollect, bool isFlipFlopped, bool isNetworkModuleAuditTrailSaved, bool isOnlineOpeningRequired)
    {
        return GetGateway()
            .PutAsync<S50LockVersionDto>($"api/v{EndpointInfo.Version}/locks/s50s/{id}/versions/{versionId}", new UpdateVersionOptionsDto(isAuditTrailCollect, isFlipFlopped, isNetworkModuleAuditTrailSaved, isOnlineOpeningRequired));
    }

    /// <summary>
    /// Sends the same options DTO to the online-module version route and also deserializes the
    /// reply as S50LockVersionDto.
    /// </summary>
    public Task<S50LockVersionDto> UpdateOnlineModuleVersionOptions(Guid onlineModuleId, Guid versionId, bool isAuditTrailCollected, bool isFlipFlopped, bool isNetworkModuleAuditTrailSaved, bool isOnlineOpeningRequired) =>
           GetGateway()
            .PutAsync<S50LockVersionDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}/versions/{versionId}", new UpdateVersionOptionsDto(isAuditTrailCollected, isFlipFlopped, isNetworkModuleAuditTrailSaved, isOnlineOpeningRequired));

    public Task<S50LockDto> GetS50Lock(Guid id) =>
                GetGateway().GetAsync<S50LockDto>($"api/v{EndpointInfo.Version}/locks/s50s/{id}");

    /// <summary>
    /// Add and update share AddOrUpdateLockGroupParameters as the body; add POSTs to the collection
    /// and update PUTs to the group's id.
    /// </summary>
    public Task<PersistedEntity> AddLockGroup(AddOrUpdateLockGroupParameters lockGroupParam) =>
                GetGateway().PostTypedAsync<PersistedEntity>($"api/v{EndpointInfo.Version}/locks/lock-groups", lockGroupParam);

    public Task<PersistedEntity> UpdateLockGroup(Guid lockGroupId, AddOrUpdateLockGroupParameters lockGroupParam) =>
                GetGateway().PutAsync<PersistedEntity>($"api/v{EndpointInfo.Version}/locks/lock-groups/{lockGroupId}", lockGroupParam);

    public Task DeleteLockGroup(Guid lockGroupId) =>
                GetGateway().DeleteAsync($"api/v{EndpointInfo.Version}/locks/lock-groups/{lockGroupId}");

    /// <summary>
    /// Deletes through the generic locks route, not through the S50 or online-module routes.
    /// </summary>
    public Task DeleteLock(Guid lockId) =>
                GetGateway().DeleteAsync($"api/v{EndpointInfo.Version}/locks/locks/{lockId}");

    public Task<AuditTrailReadPacketDto> GetAuditTrailReadPacket() =>
                GetGateway().GetAsync<AuditTrailReadPacketDto>($"api/v{EndpointInfo.Version}/locks/audit-trail/read-packet");

    public Task<Response<List<CylinderDto>>> GetCylinders() =>
                GetGateway().GetAsync<Response<List<CylinderDto>>>($"api/v{EndpointInfo.Version}/locks/types/cylinders");

    /// <summary>
    /// Paged through GetPageAsync with plain pagination parameters and no filters.
    /// </summary>
    public Task<PaginatedResponse<List<DeviceHeaderDto>>> GetDeviceHeaders(PaginationQueryParameters queryParameters) =>
                GetPageAsync<DeviceHeaderDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/devices", queryParameters);

    public Task<PacketDataDto> GetS50ProgrammingPacketData(Guid lockId, Guid versionId) =>
                GetGateway().GetAsync<PacketDataDto>($"api/v{EndpointInfo.Version}/locks/s50s/{lockId}/versions/{versionId}/programming-packet/data");

    /// <summary>
    /// Each device-with-newest-version list is awaited inside an async lambda, so a failure while
    /// building or sending the request is stored in the returned task instead of being thrown at
    /// the call.
    /// </summary>
    public async Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetAllDevicesWhichCanBeProgrammed(PaginationQueryParameters queryParameters) =>
                await GetPageAsync<DeviceWithNewestVersionDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/locks/all-update-packet-to-download", queryParameters);

    /// <summary>
    /// The single-page variant of GetAllDevicesWhichCanBeProgrammed: one GET with the parameters'
    /// string form as the query.
    /// </summary>
    public async Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetDevicesWhichCanBeProgrammed(PaginationQueryParameters queryParameters) =>
                await GetGateway().GetAsync<PaginatedResponse<List<DeviceWithNewestVersionDto>>>($"api/v{EndpointInfo.Version}/locks/locks/update-packet-to-download?{queryParameters}");

    public async Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetAllDevicesWithoutBlocklist(PaginationQueryParameters queryParameters) =>
                await GetPageAsync<DeviceWithNewestVersionDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/locks/all-without-blocklist", queryParameters);

    /// <summary>
    /// BlocklistId is read from queryParameters to build the route, so a null argument throws
    /// NullReferenceException before any request. The same object is also passed to GetPageAsync
    /// for paging.
    /// </summary>
    public async Task<PaginatedResponse<List<DeviceWithNewestVersionDto>>> GetAllDevicesInBlocklist(DevicesWithBlocklistQueryParameters queryParameters) =>
        await GetPageAsync<DeviceWithNewestVersionDto>(GetGateway(), $"api/v{EndpointInfo.Version}/locks/locks/in-blocklist/{queryParameters.BlocklistId}", queryParameters);

    /// <summary>
    /// One GET with the parameters' string form as the query; no paging helper is used.
    /// </summary>
    public async Task<PaginatedResponse<List<LockBlocklistDto>>> GetBlocklistsByLocks(LockBlocklistQueryParameters lockBlocklistQueryParameters) =>
        await GetGateway().GetAsync<PaginatedResponse<List<LockBlocklistDto>>>($"api/v{EndpointInfo.Version}/locks/lock-blocklists?{lockBlocklistQueryParameters}");

    /// <summary>
    /// Sends no body, because both ids are in the route. The route puts the group id before the
    /// lock id, the reverse of the parameter order.
    /// </summary>
    public Task AddLockToLockGroup(Guid lockId, Guid lockGroupId) =>
        GetGateway().PostAsync($"api/v{EndpointInfo.Version}/locks/lock-groups/{lockGroupId}/add/{lockId}", null);

    /// <summary>
    /// Mirror of AddLockToLockGroup, using DELETE on the remove route with the same id order.
    /// </summary>
    public Task RemoveLockFromLockGroup(Guid lockId, Guid lockGroupId) =>
        GetGateway().DeleteAsync($"api/v{EndpointInfo.Version}/locks/lock-groups/{lockGroupId}/remove/{lockId}");

    /// <summary>
    /// Only two states may be reported for an S50 version. For example, Programmed passes the
    /// check, while any other DeviceStatus value throws ArgumentException at the call site and
    /// sends nothing.
    /// </summary>
    public Task SetS50VersionState(Guid lockId, Guid versionId, string serialNumber, DeviceStatus state)
    {
        if (state != DeviceStatus.ProgrammingStarted && state != DeviceStatus.Programmed)
        {
            throw new ArgumentException($"State {state} is is invalid.");
        }

        // The serial number travels with the state, which lets the server tie the report to the
        // physical device.
        var data = new SetLockStateDto
        {
            SerialNumber = serialNumber,
            State = state,
        };

        return GetGateway().PostAsync(
            $"api/v{EndpointInfo.Version}/locks/s50s/{lockId}/versions/{versionId}/state", data);
    }

    /// <summary>
    /// Reads a single online module by id; GetOnlineModuleRelays and GetOnlineModuleRelayLocks read
    /// its child collections.
    /// </summary>
    public Task<OnlineModuleDto> GetOnlineModule(Guid id) =>
        GetGateway()
            .GetAsync<OnlineModuleDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{id}");


    public Task<S50LockDto> UpdateS50Lock(Guid lockId, string name, string cylinder, string serialNumber, string timeZoneId, Guid premiseId, string placementCode, string cylinderExtension, Guid? blockListId)
    {
        // Like CreateS50Lock, this nests device fields in their own DTO, but here the premises id
        // comes after the device DTO and the blocklist id comes first inside it, so argument
        // positions must follow these constructors and not the method signature.
        var updateLock = new UpdateS50LockDto(name, placementCode, new UpdateS50LockDeviceDto(blockListId, cylinder, cylinderExtension, serialNumber, timeZoneId), premiseId);
        return GetGateway()
            .PutAsync<S50LockDto>($"api/v{EndpointInfo.Version}/locks/s50s/{lockId}", updateLock);
    }

    /// <summary>
    /// The network module id and the nullable blocklist id go into the body, and the route names
    /// only the online module being replaced.
    /// </summary>
    public Task<OnlineModuleDto> UpdateOnlineModule(Guid onlineModuleId, Guid networkModuleId, string name, string cylinder, string cylinderExtension, string serialNumber, Guid? blockListId) =>
        GetGateway()
            .PutAsync<OnlineModuleDto>($"api/v{EndpointInfo.Version}/locks/online-modules/{onlineModuleId}", new UpdateOnlineModuleDto(name, cylinder, cylinderExtension, serialNumber, networkModuleId, blockListId));
}
