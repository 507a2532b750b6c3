using Autofac;

namespace JaldaTra.Infrastructure;

/// <summary>
/// The 006 device driver registration of sydeto10IfModule.
/// Not yet building: 006's FobController is out of 006's build, its transport being missing
/// (issue #8); once this piece joins the build, RegisterTypes calls it by itself.
/// </summary>
public static partial class sydeto10IfModule
{
    static partial void RegisterDeviceDriver(ContainerBuilder builder)
    {
        builder.RegisterType<FobController>().AsSelf().SingleInstance();
    }
}
