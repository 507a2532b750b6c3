/*
 * Runs the lock actions on the devices page: it starts audit-trail reads, clears locks through a
 * dialog and then refreshes, and loads each lock's pending tasks to set the state of the
 * context-menu item. RequestAuditTrails fills the shared LockTasks cache. CreateAuditTrailTasks
 * reads that cache to pick a branch for each lock, and a lock not yet cached takes the
 * StartLockTask path.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Messages;
using Microsoft.Win32;
using JaldaTra.Application;
using JaldaTra.Application.Locks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Presentation;
using JaldaTra.Shared.Locks;
using System.Collections.Concurrent;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        /// <summary>
        /// Awaits the calls one lock at a time with no catch, so an exception from one call stops
        /// the locks that follow.
        /// </summary>
        private async Task CreateAuditTrailTasks(List<Guid> lockIds)
        {
            foreach (var lockId in lockIds)
            {
                var lockTask = LockTasks.FirstOrDefault(task => task.LockId == lockId);

                // Online-module tasks are queued only when the lock also has a grid item. A lock with
                // no cached entry gets a regular lock task.
                if (lockTask != null && lockTask.Type == LockType.Online)
                {
                    var lockGridItem = Locks.FirstOrDefault(x => x.LockId == lockId);

                    if (lockGridItem != null)
                    {
                        // Online locks are addressed by the grid item's DeviceId rather than the
                        // lock id. An Online cache entry with no grid item makes no call.
                        await _lockCommands.CancelLockTask(lockGridItem.DeviceId, LockTaskType.ReadAuditTrail);
                    }
                }
                else
                {
                    await _lockCommands.StartLockTask(lockId, LockTaskType.ReadAuditTrail);
                }
            }
        }

        private async Task ClearLocks(List<Guid> lockIds)
        {
            // An empty list shows no dialog and does no refresh.
            if (lockIds.Any())
            {
                await GenericDialogHandler.ShowClearLocksDialog(_viewModelLocator, lockIds);
                // Reloads the page data after the dialog closes, whatever the dialog's outcome.
                await Refresh();
            }
        }

        private async Task RequestAuditTrails(List<Guid> lockIds)
        {
            foreach (var lockId in lockIds)
            {
                // Single throws if the id is missing from Locks or appears twice, so lockIds must
                // come from grid items.
                var lockGridItem = Locks.Single(x => x.LockId == lockId);
                var lockTask = LockTasks.FirstOrDefault(task => task.LockId == lockId);

                if (lockTask == null)
                {
                    // The new entry takes the grid item's type, so later type checks in
                    // CreateAuditTrailTasks find it.
                    lockTask = new LockTasks
                    {
                        LockId = lockId,
                        Type = lockGridItem.Type,
                        LockTaskCollection = new List<LockTaskHolder>()
                    };

                    LockTasks.Add(lockTask);
                }

                try
                { 
                    switch (lockGridItem.Type)
                    {
                        case LockType.S50:
                        case LockType.Hybrid:
                            lockTask.LockTaskCollection = await _lockQueries.GetS50LockTasks(lockId, new LockGroupsQueryParameters(LockQueryViewFilter.Edit));
                            break;
                        case LockType.C50:
                        // C50 and Relay keep their existing list, so a new entry stays empty.
                        case LockType.Relay:
                            break;
                        case LockType.Online:
                            lockTask.LockTaskCollection = await _lockQueries.GetOnlineModuleTasks(lockGridItem.DeviceId, new LockGroupsQueryParameters(LockQueryViewFilter.Edit));
                            break;
                    }
                }
                catch (IxneZoRestException exception)
                {
                    lockTask.LockTaskCollection = [];
                    Messenger.Send(new ShowSnackbarMessage(exception.Message));
                }

                lockTask = null;
            }

            // The menu stays enabled while any selected lock has an empty task list, including
            // locks whose lookup failed and new C50 or Relay entries.
            if (LockTasks.Any(task => lockIds.Contains(task.LockId) && !task.LockTaskCollection.Any()))
            {
                RequestAuditTrailsMenuItem.Header = DevicesStrings.RequestAuditTrails;
                RequestAuditTrailsMenuItem.IsEnabled = true;
            }
            else
            {
                RequestAuditTrailsMenuItem.Header = DevicesStrings.AuditTrailsRequested;
                RequestAuditTrailsMenuItem.IsEnabled = false;
            }

            // Reopens the menu once the awaited queries finish so the updated header shows.
            LocksContextMenu.IsOpen = true;
        }
    }
}
