/*
 * Keeps the application-wide Autofac container in a static property.
 */
using Autofac;

namespace dalbeNia.wpf;

public sealed class WpfApp
{
    public static IContainer Container { get; internal set; }

    public static void SetContainer(IContainer container)
    {
        Container = container;
    }
}
