// Stub of the unserved Autofac.Extras.DynamicProxy package, written from its caller (002 ViewModelLocator.cs).
// EnableClassInterceptors() registers a Castle.Core class proxy of each class in its place (a subclass
// whose virtual members pass through interceptors); InterceptedBy(...) names the interceptor services,
// which are resolved from the container at each activation and handed to the proxy's constructor.
using Autofac.Builder;
using Autofac.Core;
using Autofac.Core.Resolving.Pipeline;
using Autofac.Features.Scanning;
using Castle.DynamicProxy;

namespace Autofac.Extras.DynamicProxy;

public static class RegistrationExtensions
{
    const string InterceptorServicesKey = "Autofac.Extras.DynamicProxy.InterceptorServices";
    static readonly ProxyGenerator Generator = new();

    // Scanning registrations: each type found is proxied when its own registration is made.
    public static IRegistrationBuilder<TLimit, ScanningActivatorData, TStyle> EnableClassInterceptors<TLimit, TStyle>(
        this IRegistrationBuilder<TLimit, ScanningActivatorData, TStyle> registration)
    {
        registration.ActivatorData.ConfigurationActions.Add((_, scanned) => scanned.EnableClassInterceptors());
        return registration;
    }

    public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> EnableClassInterceptors<TLimit, TActivatorData, TStyle>(
        this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration)
        where TActivatorData : ConcreteReflectionActivatorData
    {
        var activatorData = registration.ActivatorData;
        activatorData.ImplementationType = Generator.ProxyBuilder.CreateClassProxyType(activatorData.ImplementationType, Type.EmptyTypes, ProxyGenerationOptions.Default);

        // The proxy's constructors take the interceptors first, then the class's own parameters.
        registration.ConfigurePipeline(pipeline => pipeline.Use(PipelinePhase.ParameterSelection, (context, next) =>
        {
            var services = context.Registration.Metadata.TryGetValue(InterceptorServicesKey, out var value) ? (Type[])value! : [];
            var interceptors = services.Select(service => (IInterceptor)context.Resolve(service)).ToArray();
            context.ChangeParameters(context.Parameters.Prepend(new TypedParameter(typeof(IInterceptor[]), interceptors)));
            next(context);
        }));
        return registration;
    }

    public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> InterceptedBy<TLimit, TActivatorData, TStyle>(
        this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration, params Type[] interceptorServiceTypes)
    {
        var named = registration.RegistrationData.Metadata.TryGetValue(InterceptorServicesKey, out var value) ? (Type[])value! : [];
        return registration.WithMetadata(InterceptorServicesKey, named.Concat(interceptorServiceTypes).ToArray());
    }
}
