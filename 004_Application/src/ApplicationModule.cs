using Autofac;

namespace JaldaTra.Application;

/// <summary>
/// Registers the application services of this assembly in the container IoCConfig.Build makes.
/// Written for that call, which names it but the first commit did not declare it.
/// </summary>
public static class ApplicationModule
{
    /// <summary>
    /// Hands the builder to the registrations that 004 already holds: ServiceRegistry registers
    /// each service under its interface and, at its end, ComponentResolver.RegisterScannedTypes
    /// adds every ScheduleMatcher of this assembly, so the scan is not repeated here.
    /// </summary>
    public static void RegisterTypes(ContainerBuilder builder)
    {
        ServiceRegistry.RegisterServices(builder);
    }
}
