using Autofac;
using JaldaTra.Application.OnlineDevices.Diagnostics;
using JaldaTra.Domain.NetworkModules;
using JaldaTra.Domain.NetworkModules.Create;
using JaldaTra.Domain.NetworkModules.Get;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;
using Xunit;

namespace JaldaTra.Tests.Application;

public class NetworkModuleServiceTests
{
	private sealed class Provider(NetworkModuleDto module, SoftwareUpdateInfoDto update) : INetworkModulesProvider
	{
		public Task<NetworkModuleDto> GetNetworkModule(Guid moduleId) => Task.FromResult(module);
		public Task<SoftwareUpdateInfoDto> GetNetworkModuleSoftwareUpdate(Guid moduleId) => Task.FromResult(update);
		public Task<JaldaTra.Domain.Common.PaginatedResponse<List<OnlineDeviceDto>>> GetOnlineDevices(NetworkModuleQueryParameters q) => throw new NotSupportedException();
		public Task<NetworkModuleDto> CreateNetworkModule(CreateNetworkModuleDto dto) => throw new NotSupportedException();
		public Task UpdateNetworkModule(Guid id, CreateNetworkModuleDto request) => throw new NotSupportedException();
		public Task<List<NetworkModuleTaskDto>> GetNetworkModuleTasks(Guid id) => throw new NotSupportedException();
		public Task<NetworkModuleTaskDto> SetNetworkModuleTask(Guid id, DateTime? reboot, int? from, int? window, NetworkModuleTaskType type) => throw new NotSupportedException();
		public Task DeleteNetworkModule(Guid id) => throw new NotSupportedException();
		public Task<JaldaTra.Domain.NetworkModules.Readers.ReaderDto> GetReader(Guid readerId) => throw new NotSupportedException();
		public Task ActivateDiagnostics(Guid id) => throw new NotSupportedException();
		public Task DeactivateDiagnostics(Guid id) => throw new NotSupportedException();
	}

	// The network-module properties page reads these NetworkModuleConfig members: Id is the
	// module id, Label its name, TimeZoneId its time zone, SerialNumber its serial number,
	// NetworkSettings the IP settings, DnsSettings the DNS servers; attached devices without an
	// online module are left out. The software-update status carries the current version, availability and next version.
	[Fact]
	public async Task PropertiesPageDataComesFromTheModuleAndItsSoftwareUpdate()
	{
		var id = Guid.NewGuid();
		var moduleId = Guid.NewGuid();
		var dto = new NetworkModuleDto
		{
			Id = id, Name = "Hall", TimeZoneId = "Europe/Oslo", SerialNumber = 1234, Type = NetworkModuleType.N500,
			NetworkSettings = new NetworkSettingsDto("10.0.0.1", "255.255.255.0", "", "10.0.0.9", false, false),
			DnsSettings = new DnsSettingsDto("dns1", "", false),
			ServerPinningSettings = new ServerPinningSettingsDto("key", NetworkModulePinningMode.DomainCheck),
			UpdateSettings = new UpdateSettingsDto(true, 9000, 600),
			AttachedDevices =
			[
				new AttachedDeviceDto { Id = moduleId, Type = OnlineDeviceType.OnlineModule, SerialNumber = "S1", OnlineModuleId = moduleId },
				new AttachedDeviceDto { Id = Guid.NewGuid(), Type = OnlineDeviceType.Reader, SerialNumber = "S2" }
			]
		};
		var service = new NetworkModuleService(new Provider(dto, new SoftwareUpdateInfoDto { CurrentVersion = 7, IsUpdateAvailable = true, NextVersion = 8 }));

		var module = await service.GetNetworkModuleDetails(id);
		var update = await service.GetNetworkModuleStatus(id);

		Assert.Equal((id, "Hall", "Europe/Oslo", 1234, 9000), (module.Id, module.Label, module.TimeZoneId, module.SerialNumber, module.UpdateTimeFromMidnightInSeconds));
		Assert.Equal(("10.0.0.1", "255.255.255.0", "10.0.0.9", false), (module.NetworkSettings!.DefaultGateway, module.NetworkSettings.NetworkMask, module.NetworkSettings.StaticIpAddress, module.NetworkSettings.UseDhcp));
		Assert.Equal(("dns1", NetworkModulePinningMode.DomainCheck), (module.DnsSettings.Label, module.ServerPinningSettings!.PinningMode));
		Assert.Equal(moduleId, Assert.Single(module.AttachedDevices).OwnerId);
		Assert.Equal((7, true, 8), (update.UpdateTimeFromMidnightInSeconds, update.IsEnabled, update.RetryLimit));
	}

	// Toggling diagnostics on an online device: an inactive one is activated with a POST to the
	// module's active-diagnostics, an active one deactivated with a DELETE there.
	[Theory]
	[InlineData(DiagnosticsState.Inactive, DiagnosticsAction.Activate, "POST")]
	[InlineData(DiagnosticsState.Active, DiagnosticsAction.Deactivate, "DELETE")]
	public async Task DiagnosticsAreSwitchedOnByPostAndOffByDelete(DiagnosticsState state, DiagnosticsAction action, string method)
	{
		var id = Guid.NewGuid();
		var backend = new FakeBackend();
		var device = new OnlineDevice(id, "Door", "", Guid.Empty, "", OnlineDeviceType.OnlineModule, default, default, null, null!, state);

		using var container = JaldaTra.Tests.Registration.ContainerRegistrationTests.BuildContainer(b => b.RegisterInstance(backend).As<IEndpointClientProvider>());

		var result = await container.Resolve<INetworkModuleClient>().GetNetworkModule(id, device);

		Assert.Equal((false, action), (result.IsError, result.Action));
		Assert.Equal([$"{method} /ixnezo-client/network-modules/{id}/active-diagnostics"], backend.Requests);
	}

	// The devices page's online-device grid asks for the page it shows; the query's page, size
	// and search reach the backend as they are.
	[Fact]
	public async Task TheOnlineDeviceGridAsksForItsPage()
	{
		var parameters = new NetworkModuleQueryParameters { Page = 2, PageSize = 20, Search = "Hall" };
		var backend = new FakeBackend().Answer($"GET /ixnezo-client/network-modules?page=2&pageSize=20&order=asc&sort=&search=Hall", "{\"data\":[],\"page\":2,\"pageSize\":20,\"totalCount\":30}");

		var (total, devices) = await new NetworkModuleService(new NetworkModuleClient(backend)).GetNetworkModulesWithCount(parameters);

		Assert.Equal((30, 0), (total, devices.Count));
	}
}
