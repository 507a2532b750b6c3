/*
 * Builds display details for one online device, chosen by its device type. Network modules get a
 * connected or not-connected state from their status alone, online modules are read through the
 * online module query service, and any other type gets an empty result. Each result carries the
 * input device's id so callers can match it to its device.
 */
using Autofac;
using Microsoft.Win32;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.OnlineDevices;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Windows;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Converters;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using WpfMessageBox = System.Windows.MessageBox;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        /// <summary>
        /// The id in the result is always the input device's id, whichever branch or the catch
        /// produces the result.
        /// </summary>
        private async Task<(Guid SelectedOnlineDeviceId, (Guid? BaseId, DisplayDeviceState? DisplayDeviceState, int? AlarmClockTime, bool Activated, List<RelayLockDescriptor> OnlineModuleModes))> GetOnlineDeviceDetails(OnlineDevice onlineDevice)
        {
            try
            {
                switch (onlineDevice.DeviceType)
                {
                    case OnlineDeviceType.NetworkModule:
                        {
                            // Only the Online status counts as connected; every other status, for
                            // example Offline, maps to NotConnected.
                            var isConnected = onlineDevice.Status == OnlineDeviceStatus.Online;
                            var displayDeviceState = isConnected
                                ? DisplayDeviceState.Connected
                                : DisplayDeviceState.NotConnected;
                            // Network modules carry no base id or alarm clock time, are never
                            // marked activated, and get an empty mode list.
                            return (onlineDevice.Id, (null, displayDeviceState, null, false, new List<RelayLockDescriptor>()));
                        }
                    case OnlineDeviceType.OnlineModule:
                        {
                            // The query is awaited inside the try, so its exceptions reach the
                            // catch below.
                            var (displayDeviceState, baseId, alarmClockTime, activated, onlineModuleModes) = await _onlineModuleQueries.GetDisplayDeviceState(onlineDevice.Id);
                            return (onlineDevice.Id, (baseId, displayDeviceState, alarmClockTime, activated, onlineModuleModes));
                        }
                    default:
                        return (onlineDevice.Id, (null, null, null, false, new List<RelayLockDescriptor>()));
                }
            }
            catch
            {
                // Any exception from the online module query ends up here and gives the same empty result as
                // an unknown device type. A failed read therefore shows as a missing state, not an
                // error.
                return (onlineDevice.Id, (null, null, null, false, new List<RelayLockDescriptor>()));
            }
        }

        private async Task OpenOnlineDevicePropertiesWindow()
        {
            // Forwards the current selection to the overload that takes device ids.
            await OpenOnlineDevicePropertiesWindow(SelectedOnlineDeviceIds);
        }

    }
}
