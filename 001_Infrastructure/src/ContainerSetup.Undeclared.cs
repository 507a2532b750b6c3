using Autofac;

/// <summary>
/// The registrations of ContainerSetup whose classes and services no file declares, under these
/// names or others, moved here unchanged. Not yet building: nothing resolves these services, so
/// no caller tells what they must do; once this piece joins the build, ContainerSetup.Configure
/// calls it by itself.
/// </summary>
public static partial class ContainerSetup
{
    static partial void RegisterUndeclared(ContainerBuilder builder)
    {
        builder.RegisterType<PageCacheViewModel>().As<ViewModelBase>().SingleInstance();
        builder.RegisterType<FileProbe>().As<LockedFlagBase>().SingleInstance();
        builder.RegisterType<LinkHandler>().As<HandlerBase>().SingleInstance();
    }
}
