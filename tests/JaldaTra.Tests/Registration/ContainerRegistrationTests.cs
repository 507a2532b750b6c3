using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Locks;
using JaldaTra.Infrastructure;
using Xunit;

namespace JaldaTra.Tests.Registration;

public class ContainerRegistrationTests
{
	// The modules in the order IoCConfig.Build hands them the builder, after the messenger that
	// IoCConfig.Build registers itself; a test's own registrations (a device or lock manager that
	// stands in for the real one) come last and win.
	internal static IContainer BuildContainer(Action<ContainerBuilder>? register = null)
	{
		var builder = new ContainerBuilder();
		builder.Register(_ => WeakReferenceMessenger.Default).As<IMessenger>().SingleInstance();
		ApplicationModule.RegisterTypes(builder);
		sydeto10IfModule.RegisterTypes(builder);
		register?.Invoke(builder);
		return builder.Build();
	}

	// The 001/004 services App resolves at start (ISsoProvider, and the update and language
	// services it hands MainWindow), those the login view model takes, and those the main view
	// model takes once signed in (IUserRepository, ISessionInformation); then the 004 services that
	// the main view (JaldaTraView, JaldaTraViewModel, TopBarViewModel), the programming routes
	// (ProgramLocksRoute, AddUserRoute, EditUserRoute, ManageProgrammingKeysRoute; EditUserRoute's
	// route checker takes IBlocklistService) and the device dialogs (clear locks, clear key, read
	// audit trails) inject. The client events and the wizards' notifiers resolve in
	// ProgrammingEventsTests; the WPF-side services of 002 are left to its own registrations.
	[Theory]
	[InlineData(typeof(ISsoProvider))]
	[InlineData(typeof(ICognitoAuthService))]
	[InlineData(typeof(IRememberMeStore))]
	[InlineData(typeof(IUserCredentialManager))]
	[InlineData(typeof(IPermissionChecker))]
	[InlineData(typeof(IItemListProvider))]
	[InlineData(typeof(ISelectionState))]
	[InlineData(typeof(IAuthenticationService))]
	[InlineData(typeof(IUpdateProvider))]
	[InlineData(typeof(IBuildInfoProvider))]
	[InlineData(typeof(ILanguageCatalog))]
	[InlineData(typeof(IUserRepository))]
	[InlineData(typeof(ISessionInformation))]
	[InlineData(typeof(IProgrammingKeyProgrammingManager))]
	[InlineData(typeof(ILockProgrammingManager))]
	[InlineData(typeof(IKeyProgrammingManager))]
	[InlineData(typeof(IConnectionMonitor))]
	[InlineData(typeof(IDeviceOnConnectedUpdate))]
	[InlineData(typeof(IValueFactory))]
	[InlineData(typeof(IProgrammingQueueManager))]
	[InlineData(typeof(IBlocklistService))]
	[InlineData(typeof(IActionItemFactory))]
	[InlineData(typeof(ILockRepository))]
	[InlineData(typeof(IKeyQueryService))]
	[InlineData(typeof(IKeyClearingService))]
	[InlineData(typeof(ILocksProvider))]
	[InlineData(typeof(IAuditLogsProvider))]
	[InlineData(typeof(IDeviceBusyService))]
	[InlineData(typeof(IKeysProvider))]
	public void StartAndProgrammingServicesResolve(Type service)
	{
		using var container = BuildContainer();
		using var scope = container.BeginLifetimeScope();

		Assert.IsAssignableFrom(service, scope.Resolve(service));
	}
}
