// Stand-in for the unserved Microsoft.Xaml.Behaviors.Wpf package, written from its callers in this
// repository: each object holds one collection of behaviors; adding a behavior attaches it to that
// object and removing it detaches it.
using System.Collections.ObjectModel;
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public static class Interaction
{
    private static readonly DependencyProperty BehaviorsProperty =
        DependencyProperty.RegisterAttached("Behaviors", typeof(BehaviorCollection), typeof(Interaction));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        if (obj.GetValue(BehaviorsProperty) is not BehaviorCollection behaviors)
        {
            behaviors = new BehaviorCollection(obj);
            obj.SetValue(BehaviorsProperty, behaviors);
        }

        return behaviors;
    }
}

public sealed class BehaviorCollection : Collection<Behavior>
{
    private readonly DependencyObject _owner;

    internal BehaviorCollection(DependencyObject owner)
    {
        _owner = owner;
    }

    protected override void InsertItem(int index, Behavior item)
    {
        item.Attach(_owner);
        base.InsertItem(index, item);
    }

    protected override void SetItem(int index, Behavior item)
    {
        this[index].Detach();
        item.Attach(_owner);
        base.SetItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
        this[index].Detach();
        base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
        foreach (Behavior behavior in this)
        {
            behavior.Detach();
        }

        base.ClearItems();
    }
}
