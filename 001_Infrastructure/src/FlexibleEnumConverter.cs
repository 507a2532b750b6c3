using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// JSON converter that serializes enums as their names, reads enum names case-insensitively
/// and falls back to the enum's "Unknown" member when a name cannot be parsed.
/// </summary>
public class FlexibleEnumConverter : StringEnumConverter
{
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // Determine underlying enum type (support Nullable<Enum>)
        var type = Nullable.GetUnderlyingType(objectType) ?? objectType;

        if (reader.TokenType != JsonToken.String || type == null || !type.IsEnum)
            return base.ReadJson(reader, objectType, existingValue, serializer);

        string incoming = reader.Value?.ToString();

        // First, try a straightforward case-insensitive enum parse (handles canonical names)
        try
        {
            if (incoming == null)
                return base.ReadJson(reader, objectType, existingValue, serializer);

            var exactName = Enum.Parse(type, incoming, ignoreCase: true);
            return exactName;
        }
        catch (Exception)
        {
            // Next, try to fall back to the "Unknown" member if the enum has one
            var names = Enum.GetNames(type);
            var match = Array.Find(names, n => n.Equals("Unknown", StringComparison.OrdinalIgnoreCase));
            if (match == null)
                throw;

            return Enum.Parse(type, match, ignoreCase: true);
        }
    }
}
