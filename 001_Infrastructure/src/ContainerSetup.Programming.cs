using Autofac;
using JaldaTra.Application.Programming;

/// <summary>
/// The registrations of ContainerSetup for the device-programming classes, moved here from Configure,
/// which calls this piece. The three device sessions are also registered under the 004 manager
/// interfaces they implement, which the UI resolves.
/// </summary>
public static partial class ContainerSetup
{
    static partial void RegisterDeviceProgramming(ContainerBuilder builder)
    {
        builder.RegisterType<EntryCoordinator>()
            .As<IEntryProvider>()
            .As<ILockManager>()
            .InstancePerLifetimeScope();
        builder.RegisterType<ProgrammingKeyDeleteJob>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<UserOperationHandler>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<SyncPipeline>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<ProcessingPipeline>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<ScheduledPipeline>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<PageCacheLoader>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<AuthorizationChecks>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<KeyClearingHandler>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<KeyProcessor>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<KeyInternalService>().As<IKeyTypeResolver>();
        builder.RegisterType<ConnectionSession>().As<IAuthSession>().SingleInstance();
        builder.RegisterType<ProgrammingKeyViewModel>().As<IDeviceSession>().As<IProgrammingKeyProgrammingManager>().SingleInstance();
        builder.RegisterType<LockBridge>().As<ILockDeviceSession>().As<ILockProgrammingManager>().SingleInstance();
        builder.RegisterType<KeyDeviceSession>().As<IHardPacketService>().As<IKeyProgrammingManager>().SingleInstance();
        builder.RegisterType<RequestPacketProcessor>().As<IPageService>().SingleInstance();
        builder.RegisterType<BlocklistSyncer>().As<IRefreshService>().SingleInstance();
        builder.RegisterType<DeviceDriverDetector>().As<ISessionRunner>().SingleInstance();
    }
}
