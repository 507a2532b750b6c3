/*
 * Finds the first public property whose string form differs between two objects of the same
 * runtime type.
 */
using System;
using System.Reflection;

public class PropertyComparer
{
	public bool TryGetDifferingProperty(object baseObject, object comparisonObject, out string differingProperty)
	{
		differingProperty = "";
		Type type = baseObject.GetType();
		Type type2 = comparisonObject.GetType();
		if (type != type2)
		{
			throw new ArgumentException("Comparison object must be of the same type.", "comparisonObject");
		}
		PropertyInfo[] properties = type.GetProperties();
		foreach (PropertyInfo propertyInfo in properties)
		{
			// A property that is null on either object is skipped, so null against a value counts
			// as a match.
			if (type.GetProperty(propertyInfo.Name).GetValue(baseObject, null) == null)
			{
				continue;
			}
			if (type2.GetProperty(propertyInfo.Name).GetValue(comparisonObject, null) == null)
			{
				continue;
			}
			// Values are compared as text, so two distinct objects whose ToString returns only
			// their type name count as equal.
			if (type.GetProperty(propertyInfo.Name).GetValue(baseObject, null).ToString() != type2.GetProperty(propertyInfo.Name).GetValue(comparisonObject, null)
				.ToString())
			{
				differingProperty = propertyInfo.Name;
				// Stops at the first differing property in GetProperties order; true means no
				// compared property differed.
				return false;
			}
		}
		return true;
	}
}
