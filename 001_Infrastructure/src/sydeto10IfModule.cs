using Autofac;

namespace JaldaTra.Infrastructure;

/// <summary>
/// Registers the infrastructure services (ContainerSetup) and the 006 device driver that the
/// device sessions of this part talk to.
/// </summary>
public static partial class sydeto10IfModule
{
    public static void RegisterTypes(ContainerBuilder builder)
    {
        ContainerSetup.Configure(builder);
        RegisterDeviceDriver(builder);
        // Taken by SsoAuthenticationService and AppUpdater, which ContainerSetup registers.
        builder.RegisterType<TokenValidator>().AsSelf().SingleInstance();
        builder.RegisterType<UpdateGate>().AsSelf().SingleInstance();
    }

    /// <summary>Registers the 006 device driver (sydeto10IfModule.Programming.cs).</summary>
    static partial void RegisterDeviceDriver(ContainerBuilder builder);
}
