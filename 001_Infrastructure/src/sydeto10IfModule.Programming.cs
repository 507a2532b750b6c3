using Autofac;

namespace JaldaTra.Infrastructure;

/// <summary>
/// The 006 device driver registration of sydeto10IfModule: the one FobController of the program.
/// Where a ClientMessage is registered, the controller talks through that client session, as its
/// constructor offers; otherwise FobController.Create finds it on the serial ports (or builds it
/// unopened) and starts watching them. The constructor's optional parent controller is never
/// resolved, since that would be the controller itself.
/// </summary>
public static partial class sydeto10IfModule
{
    static partial void RegisterDeviceDriver(ContainerBuilder builder)
    {
        builder.Register(c => c.ResolveOptional<ClientMessage>() is { } session
                ? new FobController(false, null, session)
                : FobController.Create())
            .AsSelf()
            .SingleInstance();
    }
}
