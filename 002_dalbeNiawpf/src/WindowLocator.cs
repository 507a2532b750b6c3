/*
 * Registers every Window subclass in this assembly with Autofac and resolves windows from an
 * injected scope. Each resolved window is owned by the application's main window before it is
 * returned.
 */
using System.Windows;
using Autofac;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf;

public class WindowLocator : IWindowLocator
{
    private readonly ILifetimeScope _container;

    public WindowLocator(ILifetimeScope container)
    {
        _container = container;
    }

    public ILifetimeScope Container => _container;

    public static void RegisterTypes(ContainerBuilder builder)
    {
        builder.RegisterAssemblyTypes(typeof(ViewModelLocator).Assembly)
            .Where(w => w.IsSubclassOf(typeof(Window)))
            .AsSelf();
    }

    public T ResolveWindow<T>() where T : Window
    {
        T window = Container.Resolve<T>();
        // A WPF owned window stays above its owner and is minimized and closed along with it.
        window.Owner = Application.Current.MainWindow;
        return window;
    }
}
