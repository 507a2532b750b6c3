/*
 * Wraps the HTTP endpoints for network modules, their tasks, online devices and readers. Every
 * method builds a relative path, sends it through the gateway returned by the inherited
 * GetGateway, and returns that call's task. The class keeps no state of its own beyond what the
 * base class holds. Only SetNetworkModuleTask reshapes its input: it builds the request body from
 * separate arguments according to the task type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Exceptions;
using JaldaTra.Domain.NetworkModules;
using JaldaTra.Domain.NetworkModules.Create;
using JaldaTra.Domain.NetworkModules.Get;
using JaldaTra.Domain.NetworkModules.Readers;
using JaldaTra.Shared.NetworkModules;

internal class NetworkModuleClient : PageQueryClient, INetworkModulesProvider
{
    public NetworkModuleClient(IEndpointClientProvider endpointClientProvider)
        : base(endpointClientProvider) { }

    /// <summary>
    /// Updates by POSTing to the module's own path, and reuses the same DTO type that creation
    /// sends to the collection path.
    /// </summary>
    public Task UpdateNetworkModule(Guid id, CreateNetworkModuleDto request)
    {
        return GetGateway().PostAsync($"/ixnezo-client/network-modules/{id}", request);
    }

    public async Task<NetworkModuleTaskDto> SetNetworkModuleTask(
        Guid networkModuleId,
        DateTime? rebootTime,
        int? updateTimeFromMidnightInSeconds,
        int? updateWindowLengthInSeconds,
        NetworkModuleTaskType type
    )
    {
        // At most one of the two detail objects is filled: the one matching type. For any other
        // task type both stay null.
        RebootDetailsDto? rebootDetails = null;
        if (type == NetworkModuleTaskType.Reboot)
        {
            // A null rebootTime is passed through unchanged as null.
            rebootDetails = new RebootDetailsDto { RebootTime = rebootTime };
        }

        UpdateDetailsDto? updateDetails = null;
        if (type == NetworkModuleTaskType.Update)
        {
            // Null update arguments become 0 here, so a caller passing only
            // updateTimeFromMidnightInSeconds 3600 sends a window length of 0.
            updateDetails = new UpdateDetailsDto
            {
                UpdateTimeFromMidnightInSeconds = updateTimeFromMidnightInSeconds ?? 0,
                UpdateWindowLengthInSeconds = updateWindowLengthInSeconds ?? 0,
            };
        }

        var dto = new CreateNetworkModuleTaskDto(rebootDetails, updateDetails, type);

        return await GetGateway().PostTypedAsync<NetworkModuleTaskDto>(
            $"/ixnezo-client/network-modules/{networkModuleId}/tasks",
            dto
        );
    }

    public async Task DeleteNetworkModule(Guid id)
    {
        await GetGateway().DeleteAsync($"/ixnezo-client/network-modules/{id}");
    }

    public async Task<PaginatedResponse<List<OnlineDeviceDto>>> GetOnlineDevices(
        NetworkModuleQueryParameters queryParameters
    )
    {
        // The query parameters' string form is appended with no separator, so whatever it renders
        // follows "network-modules" directly.
        return await GetGateway().GetAsync<PaginatedResponse<List<OnlineDeviceDto>>>(
            $"/ixnezo-client/network-modules{queryParameters}"
        );
    }

    public Task<NetworkModuleDto> GetNetworkModule(Guid moduleId)
    {
        return GetGateway().GetAsync<NetworkModuleDto>($"/ixnezo-client/network-modules/{moduleId}");
    }

    public Task<SoftwareUpdateInfoDto> GetNetworkModuleSoftwareUpdate(Guid moduleId)
    {
        return GetGateway().GetAsync<SoftwareUpdateInfoDto>(
            $"/ixnezo-client/network-modules/{moduleId}/update"
        );
    }

    public Task<NetworkModuleDto> CreateNetworkModule(CreateNetworkModuleDto networkModuleDto)
    {
        return GetGateway().PostTypedAsync<NetworkModuleDto>("/ixnezo-client/network-modules", networkModuleDto);
    }

    public async Task<List<NetworkModuleTaskDto>> GetNetworkModuleTasks(Guid networkModuleId)
    {
        return await GetGateway().GetAsync<List<NetworkModuleTaskDto>>(
            $"/ixnezo-client/network-modules/{networkModuleId}/tasks"
        );
    }

    public Task<ReaderDto> GetReader(Guid readerId)
    {
        return GetGateway().GetAsync<ReaderDto>($"/ixnezo-client/readers/{readerId}");
    }

    public Task ActivateDiagnostics(Guid networkModuleId)
    {
        // Diagnostics are switched on by a bodyless POST and switched off by a DELETE on the same
        // path.
        return GetGateway().PostNoBodyAsync($"/ixnezo-client/network-modules/{networkModuleId}/active-diagnostics");
    }

    public Task DeactivateDiagnostics(Guid networkModuleId)
    {
        return GetGateway().DeleteAsync(
            $"/ixnezo-client/network-modules/{networkModuleId}/active-diagnostics"
        );
    }
}
