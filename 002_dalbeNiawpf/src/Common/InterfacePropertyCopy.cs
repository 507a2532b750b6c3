/*
 * Copies each property of the compile-time type T that has both a getter and a setter from source
 * to dest by reflection, and does nothing if either is null.
 */
using System.Reflection;

namespace dalbeNia.wpf.Common
{
    public class InterfacePropertyCopy
    {
        public static void CopyPropertiesTo<T>(T source, T dest)
        {
            if (source != null && dest != null)
            {
                foreach (var prop in typeof(T).GetProperties().Where(prop => prop.CanRead && prop.CanWrite))
                {
                    prop.SetValue(dest, prop.GetValue(source, null), null);
                }
            }
        }
    }
}
