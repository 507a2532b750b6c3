/*
 * Holds one Autofac scope in static state so code without injection can resolve services;
 * Initialize must run before GetService.
 */
using System;
using Autofac;

namespace dalbeNia.wpf;

public static class ServiceLocator
{
    private static ILifetimeScope _container;

    public static void Initialize(ILifetimeScope container)
    {
        _container = container;
    }

    public static T GetService<T>() where T : class
    {
        // Before Initialize has run, the null-conditional yields null, so the check below throws
        // instead of a NullReferenceException.
        T service = _container?.Resolve<T>();

        if (service == null)
        {
            throw new InvalidOperationException("Service " + typeof(T).Name + " not found");
        }

        return service;
    }
}
