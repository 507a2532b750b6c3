using Autofac;

namespace JaldaTra.Infrastructure;

/// <summary>
/// The 006 device driver registration of sydeto10IfModule: the one FobController of the program,
/// as FobController.Create finds it on the serial ports (or builds it unopened) and starts watching
/// them. Its constructor's optional parent controller is not resolved, since that would be itself.
/// </summary>
public static partial class sydeto10IfModule
{
    static partial void RegisterDeviceDriver(ContainerBuilder builder)
    {
        builder.Register(_ => FobController.Create()).AsSelf().SingleInstance();
    }
}
