using Autofac;

/// <summary>
/// Resolver for application dependencies using Autofac lifetime scope.
/// </summary>
/// <remarks>
/// Initializes a new instance of the <see cref="ComponentResolver"/> class.
/// </remarks>
/// <param name="lifetimeScope">The Autofac lifetime scope.</param>
public class ComponentResolver(ILifetimeScope lifetimeScope) : IValueFactory
{
    private readonly ILifetimeScope _lifetimeScope = lifetimeScope;

    private ILifetimeScope Resolver()
    {
        return _lifetimeScope;
    }

    /// <summary>
    /// Registers all closed types of <see cref="ScheduleMatcher{T}"/> into the Autofac container builder.
    /// </summary>
    /// <param name="builder">The Autofac container builder.</param>
    public static void RegisterScannedTypes(ContainerBuilder builder)
    {
        // Each concrete type is registered under the ScheduleMatcher<T> it closes, and a new
        // instance is built per resolve.
        builder.RegisterAssemblyTypes(typeof(ScheduleMatcher<>).Assembly)
            .AsClosedTypesOf(typeof(ScheduleMatcher<>))
            .InstancePerDependency();
    }

    /// <summary>
    /// Resolves a service of the specified type from the dependency container.
    /// </summary>
    /// <typeparam name="T">The type of service to resolve.</typeparam>
    /// <param name="prms">Optional parameters to pass to the resolver.</param>
    /// <returns>An instance of the requested type.</returns>
    public T Create<T>(params object[] prms)
    {
        // Each argument is matched to a constructor parameter by its exact runtime type. A
        // parameter declared as a base type or interface will not receive it, and a null argument
        // fails on GetType.
        var paramters = prms.Select(x => new TypedParameter(x.GetType(), x));

        return Resolver().Resolve<T>(paramters);
    }
}
