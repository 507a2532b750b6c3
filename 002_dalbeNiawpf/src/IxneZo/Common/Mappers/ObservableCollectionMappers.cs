/*
 * Extension methods that copy a sequence into a new ObservableCollection, or into a new List of
 * clones of its items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.Common.Mappers;

public static class ObservableCollectionMappers
{
    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> list)
    {
        var objservableCollection = new ObservableCollection<T>();

        // Items are added in source order; a null source throws when enumerated.
        foreach (var item in list)
        {
            objservableCollection.Add(item);
        }
        return objservableCollection;
    }

    public static List<T> Clone<T>(this IEnumerable<T> list) where T : System.ICloneable
    {
        // Each Clone result is cast back to T, which throws if Clone returns another type.
        return list.Select(item => (T)item.Clone()).ToList();
    }
}
