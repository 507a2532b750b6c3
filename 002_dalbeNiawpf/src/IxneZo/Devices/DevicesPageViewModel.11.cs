using Autofac;
using dalbeNia.wpf.Attributes;
using dalbeNia.wpf.Controls.Table;
using dalbeNia.wpf.Enums;
using dalbeNia.wpf.Helpers;
using dalbeNia.wpf.IxneZo.Devices.EditDialogs;
using IxneZo.Domain.Frontend;
using Microsoft.Win32;
using IxneZo.Domain.Entities;
using JaldaTra.Application.Common.Queries;
using JaldaTra.Application.Computers.Queries;
using JaldaTra.Application.Computers.Queries.GetComputers;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Application.Locks.Queries;
using JaldaTra.Application.Locks.Queries.CheckIfCardIsRegisteredForAnyLocks;
using JaldaTra.Application.Locks.Queries.GetCommPoints;
using JaldaTra.Application.Locks.Queries.GetDisplayCommPoints;
using JaldaTra.Application.Locks.Queries.GetDisplayLocks;
using JaldaTra.Application.Locks.Queries.GetOnlineDevices;
using JaldaTra.Application.Locks.Queries.SearchCommPoints;
using JaldaTra.Application.Locks.Queries.SearchLocks;
using JaldaTra.Application.Locks.Queries.SearchLocksForCard;
using JaldaTra.Application.OrganizationStructures.Queries.GetBasicPremises;
using JaldaTra.Presentation.Extensions;
using JaldaTra.Presentation.Models.API.Frontend;
using JaldaTra.Presentation.Requests;
using JaldaTra.Presentation.Responses;
using dalbeNia.wpf.Models.AuditTrails;
using dalbeNia.wpf.Services.Navigation;
using dalbeNia.wpf.IxneZo.Computers;
using IxneZo.Domain.DTOs.Request.Locks.Add;
using IxneZo.Domain.DTOs.Request.Locks.Remove;
using IxneZo.Domain.Enums;
using dalbeNia.wpf.IxneZo.Locks.Dialogs;
using JaldaTra.Application.Locks.Queries.CheckIfCardIsRegisteredForAnyLocks.OnlineModule;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Queries.GetLicenseInformation;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Queries.GetLicenseInformation.Models;
using JaldaTra.Domain.Enums;
using JaldaTra.Presentation.Models.Frontend.EntityDetails;
using JaldaTra.Presentation.QueryResults;
using JaldaTra.Shared.OnlineDevices;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Windows;
using dalbeNia.wpf.Behaviors;
using JaldaTra.Application.Settings.Commands.ChangeLanguage;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using JaldaTra.Application.Locks.Queries.GetLockDetails;
using JaldaTra.Application.OrganizationStructures.Queries.GetPresentationsForPlant;
using JaldaTra.Application.PendingOperations.Queries.GetPendingOperations;
using JaldaTra.Application.Users.Queries.GetRegisteredDevices;
using JaldaTra.Domain.DTOs.Computers;
using JaldaTra.Domain.DTOs.Cylinders;
using JaldaTra.Domain.DTOs.Locks;
using JaldaTra.Domain.DTOs.OnlineModule;
using JaldaTra.Domain.DTOs.Plants;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.Extensions;
using dalbeNia.wpf.Services;
using dalbeNia.wpf.Services.Container;
using dalbeNia.wpf.Services.Dialogs.DisplayDialog;
using dalbeNia.wpf.Services.Dialogs.DynamicDialog;
using dalbeNia.wpf.Services.Dialogs.DynamicDialog.ConductActionDialog;
using dalbeNia.wpf.Services.Dialogs.DynamicDialog.FilterDialog;
using dalbeNia.wpf.Services.Dialogs.DynamicDialog.FilterDialog.Item.Number;
using dalbeNia.wpf.Services.MessageBox;
using dalbeNia.wpf.Services.Navigation.Navigation;
using dalbeNia.wpf.Services.Serializers;
using dalbeNia.wpf.Services.Toast;
using dalbeNia.wpf.Services.ViewModel;
using dalbeNia.wpf.Services.WpfDevice;
using dalbeNia.wpf.Settings;
using dalbeNia.wpf.Settings.Options;
using JaldaTra.Application.Common.Interfaces.Infrastructure;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Queries.GetDeviceDetails;
using dalbeNia.wpf.IxneZo.CommPoints;
using JaldaTra.Application.CommPoints.Queries.SearchCommPoints;
using JaldaTra.Application.CommPoints.Queries.GetCommPoints;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using IxneZo.Domain.Extensions;
using IxneZo.Domain.Localization;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Models;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Queries.GetDeviceImage;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Queries.GetDeviceFirmware;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Queries.GetFirmwareInformation;
using JaldaTra.Application.Service.ApiServices.CloudServiceApi.CloudServiceApi.Queries.GetFirmwareInformation.Models;
using JaldaTra.Domain.DTOs.Users;
using JaldaTra.Domain.Frontend;
using JaldaTra.Presentation.Providers;
using dalbeNia.wpf.IxneZo.Locks;
using Filter = dalbeNia.wpf.Services.Dialogs.DynamicDialog.FilterDialog.Filter;
using MessageBox = dalbeNia.wpf.Services.MessageBox.MessageBox;
using MessageBoxOptions = dalbeNia.wpf.Services.MessageBox.MessageBoxOptions;
using WpfMessageBox = System.Windows.MessageBox;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        private async Task ReadAuditTrailsAsync()
        {
            await ReadAuditTrails();
        }
        private async Task ShowClearLocksDialog()
        {
            // Passes the lock selection as it stands when the dialog is opened.
            await ShowClearLocksDialog(SelectedLockIds);
        }
        /// <summary>
        /// Every path, including failure, returns the device id with the details, so the caller can
        /// pair each result with its device. This method never throws; an empty details tuple (null
        /// state, false, empty list) means either an unsupported type or a failed query.
        /// </summary>
        private async Task<(Guid SelectedOnlineDeviceId, (Guid? BaseId, DisplayDeviceState? DisplayDeviceState, int? AlarmClockTime, bool Activated, List<OnlineModuleModes> OnlineModuleModes))> GetOnlineDeviceDetails(OnlineDevice onlineDevice)
        {
            try
            {
                switch (onlineDevice.DeviceType)
                {
                    case OnlineDeviceType.CommPoint:
                        {
                            // A comm point only reports whether it is connected. Base id, alarm
                            // clock time and modes stay null, false or empty for this type.
                            var onlineDeviceStatus = await _onlineDeviceQueries.GetOnlineDeviceStatus(onlineDevice.Id);
                            var displayDeviceState = onlineDeviceStatus.IsConnected
                                ? DisplayDeviceState.Connected
                                : DisplayDeviceState.Disconnected;
                            // The modes list is empty rather than null, so callers can enumerate
                            // it without a null check.
                            return (onlineDevice.Id, (null, displayDeviceState, null, false, new List<OnlineModuleModes>()));
                        }
                    case OnlineDeviceType.OnlineModule:
                        {
                            // The query returns the state first and the base id second. The next
                            // line swaps them into the (BaseId, DisplayDeviceState, ...) order of
                            // this method's return type, so keep the two orders in step.
                            var (displayDeviceState, baseId, alarmClockTime, activated, onlineModuleModes) = await _onlineModuleQueries.GetOnlineDeviceDetailsAsync(onlineDevice.Id);
                            return (onlineDevice.Id, (baseId, displayDeviceState, alarmClockTime, activated, onlineModuleModes));
                        }
                    // Other device types are not queried at all and get no display state.
                    default:
                        return (onlineDevice.Id, (null, null, null, false, new List<OnlineModuleModes>()));
                }
            }
            catch
            {
                // Any exception from either query ends up here and gives the same empty result as
                // an unknown device type. A failed read therefore shows as a missing state, not an
                // error.
                return (onlineDevice.Id, (null, null, null, false, new List<OnlineModuleModes>()));
            }
        }

        private async Task OpenOnlineDevicePropertiesWindow()
        {
            // The selection is read when the handler runs, so it acts on the devices selected at
            // that moment.
            await OpenOnlineDevicePropertiesWindow(SelectedOnlineDeviceIds);
        }

        private async Task ShowSendAuditTrailsRequestForOnlineDevicePopup()
        {
            await ShowSendAuditTrailsRequestForOnlineDevicePopup(SelectedOnlineDeviceIds);
        }
    }
}
