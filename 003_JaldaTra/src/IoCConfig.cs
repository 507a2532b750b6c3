/*
 * Builds the application's single Autofac container and publishes it. Build first registers
 * services directly, then lets ApplicationModule, sydeto10IfModule and the two locator classes add
 * their own registrations to the same builder. It then builds once, stores the result in Container
 * and hands it to WpfApp. Types marked SingleInstance are shared by every consumer for the
 * container's lifetime, and all others are created anew on each resolve.
 */
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;
using dalbeNia.wpf;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Behaviors;
using dalbeNia.wpf.IxneZo;
using dalbeNia.wpf.IxneZo.AuditTrails;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Program;
using dalbeNia.wpf.IxneZo.Login;
using dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;
using dalbeNia.wpf.IxneZo.UserRoles;
using dalbeNia.wpf.IxneZo.Users;
using dalbeNia.wpf.IxneZo.Users.Helpers;
using JaldaTra.Application;
using JaldaTra.Infrastructure;

namespace JaldaTra
{
    public static class IoCConfig
    {
        #region Properties

        /// <summary>
        /// Null until Build runs. The private setter means only Build can assign it.
        /// </summary>
        public static IContainer Container
        { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Must run before anything resolves from Container or from the container WpfApp holds.
        /// </summary>
        public static void Build()
        {
            var builder = new ContainerBuilder();

            // SingleInstance keeps one object for all consumers. Registrations without it, such as
            // UserPath below, give each resolve a new instance.
            builder.RegisterType<SingleInstanceManager>().As<ISingleInstanceManager>().SingleInstance();
            builder.RegisterType<UserPath>().As<IPath>();
            builder.RegisterType<UpdateCheckService>().As<IUpdateCheckService>().SingleInstance();
            builder.RegisterType<AppNetworkStatusManager>().As<IAppNetworkStatusManager>().SingleInstance();
            builder.RegisterType<UpdateCheckSettings>().As<IUpdateCheckSettings>();
            builder.RegisterType<PageableGridSettingsManager>().As<IPageableGridSettingsManager>();
            builder.RegisterType<SessionExpiredState>().As<ISessionExpiredState>();
            builder.RegisterType<AppTerminator>().As<IAppTerminator>();
            builder.RegisterType<VelopackOperationRetriever>().As<IVelopackOperationRetriever>();
            // The delegate returns the static default messenger, so every consumer sends and
            // receives on the same messenger object.
            builder.Register(_ => WeakReferenceMessenger.Default).As<IMessenger>().SingleInstance();
            // Not SingleInstance, so each resolve gets its own queue. DiscardDuplicates is set so
            // that queue drops duplicate messages.
            builder.Register(_ => new SnackbarMessageQueue { DiscardDuplicates = true }).As<ISnackbarMessageQueue>();

            builder.RegisterType<DefaultMessageService>().As<IMessageService>();
            builder.RegisterType<ViewModelLocator>().As<IViewModelLocator>();
            builder.RegisterType<WindowLocator>().As<IWindowLocator>();
            // AsSelf means consumers ask for PremisesHelper itself rather than an interface.
            builder.RegisterType<PremisesHelper>().AsSelf();
            builder.RegisterType<WebHelperWrapper>().As<IWebHelperWrapper>();
            builder.RegisterType<AuditLogAdditionalEventTypeToStringConverter>().As<IAuditLogAdditionalEventTypeToStringConverter>();
            builder.RegisterType<KeyProgrammingEventHandler>().As<IKeyProgrammingEventHandler>();
            // The lock and programming-key handlers are shared singletons. The key handler above
            // is created per resolve, so any state it holds is not shared between consumers.
            builder.RegisterType<LockProgrammingEventHandler>().As<ILockProgrammingEventHandler>().SingleInstance();
            builder.RegisterType<ProgrammingKeyProgrammingEventHandler>().As<IProgrammingKeyProgrammingEventHandler>().SingleInstance();
            builder.RegisterType<DispatcherHelper>().As<IDispatcherHelper>();
            builder.RegisterType<DebouncerFactory>().As<IDebouncerFactory>();
            builder.RegisterType<LocalizationService>().As<ILocalizationService>().SingleInstance();
            builder.RegisterType<SharedLoginDataService>().As<ISharedLoginDataService>().SingleInstance();
            builder.RegisterType<TimeZoneCache>().As<ITimeZoneCache>();
            builder.RegisterType<ResourceProvider>().As<IResourceProvider>();
            builder.RegisterType<UserRouteValidationHelper>().As<IUserRouteValidationHelper>();
            builder.RegisterType<UserRouteStepStateHelper>().As<IUserRouteStepStateHelper>();
            builder.RegisterType<ValidityPeriodHelper>().As<IValidityPeriodHelper>();
            builder.RegisterType<KeySourceItemHelper>().As<IKeySourceItemHelper>();
            builder.RegisterType<PhoneNumberFormattingService>().As<IPhoneNumberFormattingService>();
            // One registration answers both interfaces. Without SingleInstance, resolving each
            // interface yields a separate object.
            builder.RegisterType<UserRightStringsHelper>().As<IUserRightStringsHelper>().As<IUserRightCatalog>();
            builder.RegisterType<DriverHelper>().As<IDriverHelper>();
            builder.RegisterType<ErrorCodeHelper>().As<IErrorCodeHelper>();
            // Plain stand-in of the remote-unlock licence server (stubs/): it always refuses. One
            // instance, since every relay page listens to the same count.
            builder.RegisterType<JaldaTra.RemoteUnlockLicense.RemoteUnlockLicenseService>()
                .As<dalbeNia.wpf.IxneZo.Security.Sydeto.ILicenseService>()
                .As<dalbeNia.wpf.IxneZo.Security.Sydeto.IRemoteUnlockLicenseService>().SingleInstance();
            // The fully qualified name pins the TimeZoneHelper from dalbeNia.wpf.IxneZo.Users,
            // whatever the using directives bring in.
            builder.RegisterType<dalbeNia.wpf.IxneZo.Users.TimeZoneHelper>().As<ITimeZoneHelper>();

            // These calls run after the direct registrations. In Autofac the last registration of
            // a service wins by default, so any interface they register again replaces the one
            // above.
            ApplicationModule.RegisterTypes(builder);
            sydeto10IfModule.RegisterTypes(builder);

            WindowLocator.RegisterTypes(builder);
            ViewModelLocator.RegisterTypes(builder);

            builder.RegisterType<IsBusyInterceptor>().AsSelf();
            builder.RegisterType<UserRouteChecker>().As<IUserRouteChecker>();

            // All registrations must come before this call, since an Autofac builder can be built
            // only once.
            Container = builder.Build();
            // WpfApp receives the same container that Container now holds.
            WpfApp.SetContainer(Container);
        }
        #endregion
    }
}
