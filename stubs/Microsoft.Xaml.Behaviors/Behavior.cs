// Stand-in for the unserved Microsoft.Xaml.Behaviors.Wpf package, written from its callers in this
// repository (the behaviors of 002 Controls/Behaviors): a behavior is attached to one object, and
// OnAttached/OnDetaching run when it is attached and detached.
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public abstract class Behavior : DependencyObject
{
    private readonly Type _associatedType;

    protected Behavior(Type associatedType)
    {
        _associatedType = associatedType;
    }

    protected DependencyObject? AssociatedObject { get; private set; }

    public void Attach(DependencyObject dependencyObject)
    {
        if (ReferenceEquals(dependencyObject, AssociatedObject))
        {
            return;
        }

        if (AssociatedObject is not null)
        {
            throw new InvalidOperationException("The behavior is already attached to another object.");
        }

        if (!_associatedType.IsInstanceOfType(dependencyObject))
        {
            throw new InvalidOperationException($"The behavior can only be attached to a {_associatedType.Name}.");
        }

        AssociatedObject = dependencyObject;
        OnAttached();
    }

    public void Detach()
    {
        if (AssociatedObject is null)
        {
            return;
        }

        OnDetaching();
        AssociatedObject = null;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }
}

public abstract class Behavior<T> : Behavior where T : DependencyObject
{
    protected Behavior() : base(typeof(T))
    {
    }

    protected new T? AssociatedObject => (T?)base.AssociatedObject;
}
