/*
 * Builds the application's Autofac container in one pass: it loads an optional appsettings.json
 * into IConfiguration, then maps each implementation to the interface or base class its consumers
 * ask for. Registrations marked SingleInstance give every consumer one shared object and whatever
 * state it holds, while the rest create a new object per resolve. Two partial methods extend the
 * list, the device-programming registrations mid-way and the remaining ones last. Nothing is
 * resolved here except inside the registration lambdas, which run only when a consumer asks.
 */
using System;
using Amazon;
using Amazon.CognitoIdentityProvider;
using Amazon.Runtime;
using Autofac;
using Microsoft.Extensions.Configuration;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.Associations;
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Licenses;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.NetworkModules;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.TimeZones;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Domain.VersionInfo;

public static partial class ContainerSetup
{
    public static void Configure(ContainerBuilder builder)
    {
        // --- Configuration ---
        var config = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json", optional: true)
            .Build();
        // Because the file is optional, a missing appsettings.json yields an empty configuration
        // instead of an exception, and the one built instance is handed to every consumer.
        builder.RegisterInstance<IConfiguration>(config);

        // --- Infrastructure Providers ---
        builder.RegisterType<AssociationsProvider>().As<IAssociationsProvider>().SingleInstance();
        builder.RegisterType<PremisesService>().As<IPremisesProvider>().SingleInstance();
        builder.RegisterType<RolesClient>().As<IRolesProvider>().SingleInstance();
        builder.RegisterType<UsersProvider>().As<IUsersProvider>().SingleInstance();
        builder.RegisterType<LocksProvider>().As<ILocksProvider>().SingleInstance();
        builder.RegisterType<BlocklistsProvider>().As<IBlocklistsProvider>().SingleInstance();
        builder.RegisterType<KeysApiClient>().As<IKeysProvider>().SingleInstance();
        // SessionState is exposed both as AppSettings and as itself, and with SingleInstance both
        // requests return the same object, which the factory below also hands out.
        builder.RegisterType<JaldaTra.Infrastructure.AWS.SessionState>().As<AppSettings>().AsSelf().SingleInstance();
        builder.RegisterType<CognitoAuthService>().As<ICognitoAuthService>().SingleInstance();
        builder.RegisterType<SrpAuthenticator>().As<ICognitoAuthenticator>().SingleInstance();
        builder.RegisterType<CustomerSystemIdProvider>().As<GuidFactory>().SingleInstance();
        builder.RegisterType<AuditLogsProvider>().As<IAuditLogsProvider>().SingleInstance();
        // One CurrentUserContext serves as both SessionBase and IPermissionChecker, so session
        // data and permission checks read the same state.
        builder.RegisterType<CurrentUserContext>().As<SessionBase>().As<IPermissionChecker>().SingleInstance();
        builder.RegisterType<CustomerLicenseProvider>().As<ILicensesProvider>().SingleInstance();
        builder.RegisterType<BuildInfoProvider>().As<IBuildInfoProvider>().SingleInstance();
        builder.RegisterType<VersionInfoClient>().As<IVersionInfoProvider>().SingleInstance();
        builder.RegisterType<NetworkModuleClient>().As<INetworkModulesProvider>().SingleInstance();

        // Lets consumers fetch the session object lazily, resolving it on each call; since
        // SessionState is SingleInstance, every call returns the one shared instance.
        builder.Register<Func<JaldaTra.Infrastructure.AWS.SessionState>>(c =>
        {
            // The c passed in is only valid while this registration resolves, so the lasting
            // IComponentContext is resolved from it and captured instead.
            var context = c.Resolve<IComponentContext>();
            return () => context.Resolve<JaldaTra.Infrastructure.AWS.SessionState>();
        });
        builder.RegisterType<SsoAuthenticationService>().As<ISsoProvider>().SingleInstance();

        // AWS Cognito Identity Provider Client
        builder.Register(c => new AmazonCognitoIdentityProviderClient(
            new Amazon.Runtime.AnonymousAWSCredentials(),
            Amazon.RegionEndpoint.EUCentral1)).As<IAmazonCognitoIdentityProvider>().SingleInstance();

        builder.RegisterType<ClientSession>().As<IEndpointClientProvider>().SingleInstance();
        builder.RegisterType<CacheEvents>().As<IClientEvents>().SingleInstance();
        builder.RegisterType<HardwareProgrammingEventNotifier>().As<IHardwareProgrammingEventNotifier>().SingleInstance();
        builder.RegisterType<ApplicationEventNotifier>().As<IApplicationEventNotifier>().SingleInstance();
        builder.RegisterType<ProgrammingKeyProgrammingEventNotifier>().As<IProgrammingKeyProgrammingEventNotifier>().SingleInstance();
        // One per dialog or route: each clears and disposes the queues it was handed, and the top
        // bar turns its update off when it goes.
        builder.RegisterType<ProgrammingQueueManager>().As<IProgrammingQueueManager>();
        // No lifetime is given, so Autofac creates a new instance for each resolve, as with the
        // queue manager above.
        builder.RegisterType<DeviceOnConnectedUpdate>().As<IDeviceOnConnectedUpdate>();
        // Declared partial with no body here; if no other declaration implements it, the compiler
        // drops this call.
        RegisterDeviceProgramming(builder);
        // One shared gate, so a SetEnabled override made through one consumer is seen by all of
        // them.
        builder.RegisterType<EnabledGate>().As<Formatter>().SingleInstance();
        builder.RegisterType<ProgrammingExceptionHandler>().As<IProgrammingErrorClassifier>();
        builder.RegisterType<DataProtector>().As<IEnvironmentSecretStore>().SingleInstance();
        builder.RegisterType<CredentialStore>().As<IUserCredentialManager>().SingleInstance();
        builder.RegisterType<RememberMeStore>().As<IRememberMeStore>().SingleInstance();
        builder.RegisterType<QrCodeRenderer>().As<IQRCodeService>();
        builder.RegisterType<TimeZonesClient>().As<ITimeZonesProvider>();
        builder.RegisterType<ValidityPeriodValidator>().As<IValidityPeriodValidator>();
        builder.RegisterType<ResourceMessages>().As<ErrorTranslator>().SingleInstance();
        builder.RegisterType<AssociationCustomerSystemProvider>().As<IItemListProvider>();
        builder.RegisterType<CacheRefresher>().As<IDeviceConnection>().SingleInstance();
        // As an IStartable, Autofac creates it and calls Start when the container is built, not on
        // first resolve.
        builder.RegisterType<StartupTask>().As<IStartable>();
        builder.RegisterType<FileSystemAccess>().As<IFileSystem>();
        builder.RegisterType<RegistryProvider>().As<IRegistryProvider>();
        builder.RegisterType<AppUpdater>().As<IUpdateProvider>().SingleInstance();
        builder.RegisterType<ReachabilityChecker>().As<ICognitoAvailability>();
        builder.RegisterType<NetworkSource>().As<INetworkStatus>();
        builder.RegisterType<UriSchemeRegistrar>().As<SchemeRegistrarBase>().SingleInstance();
        builder.RegisterType<PipeNotifier>().As<CallbackListener>().SingleInstance();
        builder.RegisterType<ProductionBuildFlag>().As<IFlagProvider>();
        builder.RegisterType<LanguageCatalog>().As<ILanguageCatalog>();
        // Runs last, so any service it registers again replaces the earlier registration under
        // Autofac's default.
        RegisterUndeclared(builder);
    }

    /// <summary>Registers the device-programming classes (ContainerSetup.Programming.cs).</summary>
    static partial void RegisterDeviceProgramming(ContainerBuilder builder);

    /// <summary>Registers the classes whose names nothing declares (ContainerSetup.Undeclared.cs).</summary>
    static partial void RegisterUndeclared(ContainerBuilder builder);
}
