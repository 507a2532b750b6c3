/*
 * These DevicesPageViewModel members rebuild the lock and online-device grid collections from the
 * cached current-page data, or empty them outright. GetData gathers one online device's grid node
 * id, display state, queued command count, maintenance flag and neighbouring nodes through chained
 * _queryDispatcher calls and _networkGridService, where each step depends on the node found first.
 * The two product-code checks read the Locks collection, so they answer only for locks currently
 * loaded into the grid.
 */
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.OnlineDevices;
using JaldaTra.Shared.Premises;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    /// <summary>
    /// Empties both bound collections and then replaces them with new ones mapped from
    /// _currentPageOnlineDevices and _currentPageLocks with _blockLists.Data, running the work
    /// through _dispatcherHelper on the application dispatcher.
    /// </summary>
    private void ClearTables()
    {
        _dispatcherHelper.InvokeIfRequired(System.Windows.Application.Current.Dispatcher, (() => {
            Locks.Clear();
            OnlineDevicesGridItems.Clear();

            // Convert the list to an ObservableCollection using ToObservableCollection
            OnlineDevicesGridItems = _currentPageOnlineDevices.ToOnlineDeviceGridItem(_blockLists.Data, _onlineDeviceDetails)
                .ToObservableCollection();
            // Convert the list to an ObservableCollection using ToObservableCollection
            Locks = _currentPageLocks.ToLockGridItem(_blockLists.Data)
                .ToObservableCollection();
        }));
    }

    /// <summary>
    /// Empties the grids and also drops the cached lock page, so a later ClearTables rebuilds Locks
    /// empty while the online-device cache is kept.
    /// </summary>
    private void ClearTable()
    {
        Locks.Clear();
        _currentPageLocks?.Clear();
        OnlineDevicesGridItems.Clear();
    }

    /// <summary>
    /// Returns the device id paired with its grid node, state, queue count, maintenance flag and
    /// neighbouring nodes. If no grid node matches the serial number, only the device id and the
    /// maintenance flag can be filled, and the neighbour list stays empty.
    /// </summary>
    private async Task<(Guid Id, (Guid? NetworkGridNodeId, DisplayDeviceState? State, int? CommandsInQueue, bool IsInMaintenance, List<OnlineDeviceNode> Nodes))> GetData(OnlineDevice onlineDevice)
    {
        var nodesTasks = new List<Task<List<OnlineDeviceNode>>>();
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        // A null response leaves networkGridNodeId null, so state, queue count and maintenance
        // stay unset or false.
        var response = await _queryDispatcher.DispatchAsync(
            new GetNetworkGridNodeBySerialNumberAndGridIdQuery(_selectedNetworkGrid.Id, onlineDevice.SerialNumber));


        Guid? networkGridNodeId = response?.Id;
        DisplayDeviceState? state = null;
        int? commandsInQueue = null;
        bool isInMaintenance = false;

        if (networkGridNodeId.HasValue)
        {
            var stateQuery = new GetNetworkGridNodeStateByNetworkGridNodeIdQuery(networkGridNodeId.Value);
            var stateResult = await _queryDispatcher.DispatchAsync(stateQuery);
            state = stateResult?.State?.ToDisplayDeviceState();

            var commandsInQueueQuery = new GetNetworkGridCommandsInQueueCountByNetworkGridIdQuery(networkGridNodeId.Value);
            var commandsInQueueResult = await _queryDispatcher.DispatchAsync(commandsInQueueQuery);
            commandsInQueue = commandsInQueueResult;

            // Only Operator and Guard products are checked for maintenance; any other product code
            // leaves isInMaintenance false.
            switch (onlineDevice.ProductCode)
            {
                case OnlineDeviceProductCode.Operator:
                    {
                        OperatorNodeGetMaintenanceListQuery maintenanceListQuery = new OperatorNodeGetMaintenanceListQuery(response.Id, _showErrorLogWindowAndLogExeceptionCommand);
                        var maintenanceListResult = await _queryDispatcher.DispatchAsync(maintenanceListQuery, cancellationTokenSource.Token);
                        // A failed result leaves the device counted as not in maintenance instead
                        // of raising an error.
                        if (maintenanceListResult.Success)
                        {
                            isInMaintenance = maintenanceListResult.Data.Mifares.Count > 0;
                        }

                        break;
                    }
                case OnlineDeviceProductCode.Guard:
                    {
                        GetKeysByOnlineDeviceTidQuery keysByOnlineDeviceTidQuery = new GetKeysByOnlineDeviceTidQuery(_selectedPremise.Id.Value, onlineDevice.Tid);
                        var keysByOnlineDeviceTid = await _queryDispatcher.DispatchAsync(keysByOnlineDeviceTidQuery);
                        // Guard devices count as in maintenance when any key exists for their Tid,
                        // e.g. two keys give Count 2 and true.
                        var mifares = keysByOnlineDeviceTid.Select(k =>
                        {
                            return new MifareCard(k.Id, k.Tid, k.IsTemporary, []);
                        });
                        isInMaintenance = mifares.Count() > 0;
                        break;
                    }
            }
        }

        // Neighbour lookup runs only for devices not in maintenance, so maintenance devices return
        // an empty node list.
        if (!isInMaintenance)
        {
            (List<OnlineDevices.OnlineDeviceWithNode>? OnlineDevices, PagedResult PageInfo) onlineDevices = await _queryDispatcher.DispatchAsync(
                new GetOnlineDevicesWithDataQuery(null, null, null, null, _selectedNetworkGrid.Id, null, false, new NetworkGridFilter { IsNodeVersionSupported = true, RegisteredInNetworkGrid = true },
                new List<OnlineDeviceOrderValue> { new OnlineDeviceOrderValue(OnlineDeviceOrderType.IsMaintenance, null) }, 1, 100));

            // Only the first page of up to 100 supported, registered devices is searched; if the
            // node is not on that page, no lookups are queued, while a null device list throws
            // instead.
            var nodes = onlineDevices.OnlineDevices?.Select(o => o.Node)?.Where(n => n.Id == networkGridNodeId)?.ToList() ?? throw new ArgumentNullException($"{nameof(onlineDevices.OnlineDevices)} returned null");

            foreach (var n in nodes)
            {
                // Each lookup is started without awaiting, so all run concurrently and share the
                // same cancellation token.
                nodesTasks.Add(_networkGridService.GetOtherOnlineDeviceNodes(n.Id, 3, dbConnection, cancellationTokenSource.Token));
            }
        }

        // With no tasks queued, WhenAll completes at once with an empty array.
        var otherOnlineDeviceNodes = await Task.WhenAll(nodesTasks);

        // Per-node neighbour lists are flattened into one list paired with the device id.
        return (onlineDevice.Id, (networkGridNodeId, state, commandsInQueue, isInMaintenance, otherOnlineDeviceNodes.SelectMany(l => l).ToList()));
    }

    private bool LockHasMasterKeySupported(Guid id)
    {
        string? productCode = Locks.FirstOrDefault(l => l.Id == id)?.ProductCode;

        return productCode == OnlineDeviceProductCode.Operator.ToProductCodeString() || productCode == OnlineDeviceProductCode.Guard.ToProductCodeString();
    }

    /// <summary>
    /// This is not the negation of LockHasMasterKeySupported: an id missing from Locks yields false
    /// from both methods.
    /// </summary>
    private bool LockDoesntHaveMasterKeySupported(Guid id)
    {
        string? productCode = Locks.FirstOrDefault(l => l.Id == id)?.ProductCode;

        return productCode != null && productCode != OnlineDeviceProductCode.Operator.ToProductCodeString() && productCode != OnlineDeviceProductCode.Guard.ToProductCodeString();
    }

    /// <summary>
    /// Passes the current SelectedLockIds to the shared audit-trail popup.
    /// </summary>
    private async Task ShowSendAuditTrailsRequestPopupForSelectedLocks()
    {
        await ShowSendAuditTrailsRequestPopup(SelectedLockIds);
    }
}
