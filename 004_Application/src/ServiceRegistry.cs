/*
 * Maps each application service interface to its concrete type in an Autofac container builder, so
 * that consumers asking for the interface receive that implementation. Registrations without a
 * lifetime call use Autofac's default, which creates a new instance for each dependency. Four
 * types are registered as single instances and are shared. The method ends by adding scanned
 * schedule matcher types, and all of this must run before the container is built for the mappings
 * to take effect.
 */
using Autofac;
using JaldaTra.Application;
using JaldaTra.Application.Common.SecureString;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Licenses;
using JaldaTra.Application.Programming;

/// <summary>
/// Registers application services and dependencies in the Autofac container.
/// </summary>
public static class ServiceRegistry
{
    /// <summary>
    /// Loads application dependencies into the Autofac container builder.
    /// </summary>
    /// <param name="builder">The Autofac container builder.</param>
    public static void RegisterServices(ContainerBuilder builder)
    {
        // Each line binds one interface to one implementation; registering the same interface
        // twice would make the later registration the default.
        builder.RegisterType<PremiseService>().As<IDeviceRepository>();
        builder.RegisterType<RoleRepository>().As<IRoleRepository>();
        builder.RegisterType<RoleService>().As<IResourceStore>();
        builder.RegisterType<PremiseQueries>().As<IPremiseQueries>();
        builder.RegisterType<PremiseUpdater>().As<IKeyUpdater>();
        builder.RegisterType<KeyQueryService>().As<IKeyQueryService>();
        builder.RegisterType<KeyManagementService>().As<IKeyClearingService>();
        builder.RegisterType<AuditTrailsReader>().As<IAuditTrailService>();
        builder.RegisterType<LicenseService>().As<IHistoryService>();
        builder.RegisterType<LockQueryService>().As<ILockRepository>();
        builder.RegisterType<LockHardwareService>().As<IDeviceRegistrationService>();
        builder.RegisterType<DeviceGateway>().As<ILockQueryService>();
        builder.RegisterType<OnlineModuleService>().As<ILockDisplayService>();
        builder.RegisterType<UserRepository>().As<IUserRepository>();
        builder.RegisterType<LockGroupsService>().As<ILockGroupService>();
        builder.RegisterType<LockGroupService>().As<IPersistenceService>();
        builder.RegisterType<LockService>().As<ILockCommandService>();
        // ComponentResolver receives the current lifetime scope from Autofac, so Create<T>
        // resolves from that scope, passing each argument as a TypedParameter matched by its
        // runtime type.
        builder.RegisterType<ComponentResolver>().As<IValueFactory>();
        builder.RegisterType<RoleQueryService>().As<IKeyListProvider>();
        builder.RegisterType<TimeConverter>().As<ITimeConverter>();
        builder.RegisterType<TimeZoneService>().As<ITimeZoneProvider>();
        builder.RegisterType<ProgrammingKeysService>().As<IProgrammingKeyQuery>();
        builder.RegisterType<ProgrammingKeyUserService>().As<IProgrammingKeyService>();
        builder.RegisterType<BlocklistCatalog>().As<IBlocklistQueries>();
        builder.RegisterType<NetworkModuleService>().As<INetworkModuleService>();
        builder.RegisterType<LockProvisioningService>().As<INetworkModuleClient>();
        builder.RegisterType<UserDirectory>().As<IItemFetcher>();
        builder.RegisterType<FobChangeCalculator>().As<IBlocklistService>();
        builder.RegisterType<AccessSchedule>().As<IAccessPolicy>();
        builder.RegisterType<UserService>().As<IAccountLookup>();
        builder.RegisterType<AccessReportBuilder>().As<IRoleLockProjector>();
        builder.RegisterType<SecureStringHelper>().As<ISecureStringHelper>();
        builder.RegisterType<AuthenticationClient>().As<IAuthenticationService>();
        builder.RegisterType<DeviceRouteLoader>().As<ILockReader>();
        builder.RegisterType<LocationMessageBuilder>().As<IConflictResolver>();
        builder.RegisterType<PremiseShareService>().As<IRoleTagLoader>();
        builder.RegisterType<DeviceIdResolver>().As<IOnlineDeviceProvisioner>();
        // SingleInstance keeps one object for the container's whole life, so any state these four
        // types hold is shared by every consumer.
        builder.RegisterType<StatusMonitor>().As<IConnectionMonitor>().SingleInstance();
        builder.RegisterType<Dispatcher>().As<IProgressTracker>().SingleInstance();
        builder.RegisterType<DeviceBusyService>().As<IDeviceBusyService>().SingleInstance();
        // Both interfaces resolve to the same single SystemCatalog object, so a change seen
        // through ISelectionState is also visible through ISessionInformation.
        builder.RegisterType<SystemCatalog>().As<ISelectionState>().As<ISessionInformation>().SingleInstance();
        builder.RegisterType<ActionItemFactory>().As<IActionItemFactory>();

        // Adds every closed ScheduleMatcher<> type from that class's assembly, each created per
        // dependency.
        ComponentResolver.RegisterScannedTypes(builder);
    }
}
