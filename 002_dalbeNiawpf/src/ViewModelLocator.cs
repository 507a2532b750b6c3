/*
 * Registers every view model class in this assembly with Autofac, wrapped so an interceptor
 * handles busy state, plus the generic wizard view model. Resolve then builds a view model from
 * the scope given to the constructor, passing the caller's extra arguments into its constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Extras.DynamicProxy;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Presentation;

namespace dalbeNia.wpf;

public class ViewModelLocator : IViewModelLocator
{
    private readonly ILifetimeScope _lifetimeScope;

    public ViewModelLocator(ILifetimeScope lifetimeScope)
    {
        _lifetimeScope = lifetimeScope;
    }

    private ILifetimeScope Container => _lifetimeScope;

    public static void RegisterTypes(ContainerBuilder builder)
    {
        // Class interceptors work by subclassing, so only virtual members of these view models
        // pass through IsBusyInterceptor.
        builder.RegisterAssemblyTypes(typeof(ViewModelLocator).Assembly)
            .Where(t => t.IsSubclassOf(typeof(ObservableValidatorBase)))
            .AsSelf()
            .EnableClassInterceptors()
            .InterceptedBy(typeof(IsBusyInterceptor));

        builder.RegisterGeneric(typeof(IxneZoWizardViewModelBase<>))
            .AsSelf()
            .InstancePerDependency();
    }

    public T Resolve<T>(params object[] parameters) where T : IIsBusy
    {
        // Each argument is keyed by its runtime type, so a string argument fills a constructor
        // parameter of type string; a parameter declared as a base type won't match.
        IEnumerable<TypedParameter> typedParameters = parameters.Select(p => new TypedParameter(p.GetType(), p));

        return Container.Resolve<T>(typedParameters);
    }
}
