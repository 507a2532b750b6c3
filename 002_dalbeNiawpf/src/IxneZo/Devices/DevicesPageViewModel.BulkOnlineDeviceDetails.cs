using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Diagnostics;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using JaldaTra.Application.Common;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

// Moved out of DevicesPageViewModel.PagingAndContextMenu.cs: the bulk twin of GetOnlineDeviceDetails(OnlineDevice) in
// DevicesPageViewModel.OnlineDeviceDetails.cs (same name and role, the online devices' details keyed by id). This one
// posts to a REST route through HTTP helpers and DTOs that nothing in the project declares.
namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
	/// <summary>
	/// Fetches details for the given devices in one POST and returns them keyed by device id.
	/// Devices missing from the response are missing from the dictionary.
	/// </summary>
	private async Task<Dictionary<Guid, (Guid? ClientId, DisplayDeviceState? State, int? NetworkSignalStrength, bool NeedWebsiteConfiguration, List<LockDetailsDto> LockDetailsList)>> GetOnlineDeviceDetails(List<OnlineDeviceDetailsDto> onlineDevices)
	{
		GetOnlineDevicesDetailsDto request = new GetOnlineDevicesDetailsDto
		{
			OnlineDeviceIds = onlineDevices.Select((x) =>
			{
				return x.Id;
			}).ToList()
		};
		// Request errors are shown as pop-ups and logged through ExpressErrorLogger.
		List<GetOnlineDevicesDetailsResultDto> list = await HttpClientExtensions.HandleAsync<GetOnlineDevicesDetailsResultDto>(new LambdaHttpApiRequest<GetOnlineDevicesDetailsResultDto>(async (HttpClient client, string url) =>
		{
			HttpResponseMessage response = await client.PostAsync(url + "/online-devices/details", request.ToJsonStringContent());
			return (await response.HandleResponse<GetOnlineDevicesDetailsResultDto>()).Results;
		}, base.HttpClient).SetPopUpExceptions(_windowLocator, base.ExpressErrorLogger));
		// ToDictionary throws if the server returns the same DeviceId twice.
		return (from x in list
		select new
		{
			x.DeviceId,
			x.ClientId,
			x.State,
			x.NetworkSignalStrength,
			x.NeedWebsiteConfiguration,
			x.LockDetailsList
		}).ToDictionary(x => x.DeviceId, x => (x.ClientId, x.State, x.NetworkSignalStrength, x.NeedWebsiteConfiguration, x.LockDetailsList));
	}
}
