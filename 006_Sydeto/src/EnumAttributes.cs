using System;
using System.Reflection;

/// <summary>
/// Reads an attribute set on an enum value, such as the Display name of an eFobType.
/// </summary>
public static class EnumAttributes
{
    /// <summary>
    /// Null when the value is not a named member or carries no such attribute.
    /// </summary>
    public static T GetAttribute<T>(Enum value) where T : Attribute
    {
        return value.GetType().GetField(value.ToString())?.GetCustomAttribute<T>();
    }
}
