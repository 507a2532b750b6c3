using Autofac;

namespace JaldaTra.Infrastructure;

/// <summary>
/// Registers the infrastructure services (ContainerSetup) and the 006 device driver that the
/// device sessions of this part talk to.
/// </summary>
public static class sydeto10IfModule
{
    public static void RegisterTypes(ContainerBuilder builder)
    {
        ContainerSetup.Configure(builder);
        builder.RegisterType<FobController>().AsSelf().SingleInstance();
        // Taken by SsoAuthenticationService and AppUpdater, which ContainerSetup registers.
        builder.RegisterType<TokenValidator>().AsSelf().SingleInstance();
        builder.RegisterType<UpdateGate>().AsSelf().SingleInstance();
    }
}
