/*
 * Adapts an IStateProxy to the project's state-proxy interfaces, forwarding lock group, lock and
 * transponder changes. Most methods wrap one id in a one-element list, turning Guid ids into
 * strings, and await the matching proxy call. Unassigning a transponder first queries the whole
 * state to find the transponder's lock group, because the caller passes only the transponder id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sydeto.P10if;
using System.Threading.Tasks;
using JaldaTra.Application.Abstractions;
using JaldaTra.Domain.Projects.LockSystems;
using JaldaTra.Infrastructure.Database;

namespace JaldaTra.Infrastructure.Model.Common
{
    public class P10IfStateProxy : IStateProxyType, IProjectMinimum
    {
        private readonly IStateProxy stateProxy;

        public P10IfStateProxy(IStateProxy proxy)
        {
            stateProxy = proxy;
        }

        public async Task AddDataProdLockGroupAsync(Guid lockGroupId)
        {
            // Passes true, while UnlinkDataProdLockGroupAsync calls the same proxy method without
            // this argument.
            await stateProxy.AddNewLockGroupAsync(lockGroupId.ToString(), true);
        }

        public async Task AddDataProdLockAsync(string globalId)
        {
            await stateProxy.AddNewLockAsync(globalId);
        }

        public async Task AddDataProdTransponderAsync(string globalId)
        {
            await stateProxy.AddNewTransponderAsync(globalId);
        }

        public async Task SetUidForTransponderAsync(string globalId)
        {
            await stateProxy.SetUidForTranspondersAsync(new List<string> { globalId });
        }

        public async Task AssignDataProdTransponderToLockGroupAsync(string lockGroupId, string transponderGlobalId)
        {
            await stateProxy.SetTranspondersLockGroupAsync(lockGroupId, new List<string> { transponderGlobalId });
        }

        public async Task UnassignDataProdTransponderFromLockGroupAsync(string globalId)
        {
            // An empty filter array is used for transponder fields, and the query cannot be
            // cancelled.
            var transponderStates = await stateProxy.GetStateAsync(
                new StateFilterArgs
                {
                    TransponderFields = new StateFilterArgs.FilterFields { Filters = Array.Empty<string>() }
                },
                CancellationToken.None);

            // Uses only the first lock group of the first transponder with this id. The result is
            // null when the transponder is absent or has no groups.
            var lockGroupId = transponderStates.TranspondersWithLockGroups.FirstOrDefault(x => x.GlobalId == globalId)?.LockGroups.FirstOrDefault()?.GlobalId;

            // Nothing is removed when no group is found or the group id is the empty Guid in
            // string form.
            if (lockGroupId != null && lockGroupId != Guid.Empty.ToString())
                await stateProxy.RemoveTranspondersFromLockGroupAsync(lockGroupId, new List<string> { globalId });
        }

        public async Task AssignDataProdLocksToLockGroupAsync(string lockGroupId, string lockGlobalId)
        {
            await stateProxy.SetLocksLockGroupAsync(lockGroupId, new List<string> { lockGlobalId });
        }

        public async Task UnassignDataProdLocksFromLockGroupAsync(string lockGroupId, string lockGlobalId)
        {
            await stateProxy.RemoveLocksFromLockGroupAsync(lockGroupId, new List<string> { lockGlobalId });
        }

        public async Task UnlinkDataProdLockGroupAsync(string globalId)
        {
            await stateProxy.AddNewLockGroupAsync(globalId);
        }
    }
}
