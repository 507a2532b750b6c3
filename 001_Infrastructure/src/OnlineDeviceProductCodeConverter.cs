/*
 * Converts OnlineDeviceProductCode values to and from JSON strings for Newtonsoft.Json. A static
 * constructor builds two lookup tables once: NameMap from member name to value, and ReverseMap
 * from value back to name. ReadJson turns a null token, an empty string or an unmatched name into
 * UNKNOWN. It tries an exact lookup in NameMap first, then a case-insensitive scan of the same
 * map, and throws for any non-string token. WriteJson writes the name from ReverseMap, or
 * "UNKNOWN" for a value missing from it. The two maps must list the same members for a written
 * name to read back as the same value.
 */
using System;
using Newtonsoft.Json;
using JaldaTra.Shared.OnlineDevices;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

/// <summary>
/// Converter for OnlineDeviceProductCode that accepts:
/// - enum member names: "UniCuBG11", "BOG11", ... (case-insensitive)
///   Always writes enum names for maximal cross-service compatibility.
/// </summary>
public class OnlineDeviceProductCodeConverter : JsonConverter<OnlineDeviceProductCode>
{
    // Map short names -> enum
    private static readonly Dictionary<string, OnlineDeviceProductCode> NameMap;
    // Map enum -> canonical short name
    private static readonly Dictionary<OnlineDeviceProductCode, string> ReverseMap;

    /// <summary>
    /// Runs once before the type is first used, so both tables are built a single time and shared
    /// by every converter instance.
    /// </summary>
    static OnlineDeviceProductCodeConverter()
    {
        // Uses the default string comparer, so lookups are case-sensitive: "BOG11" hits directly,
        // while "bog11" misses and falls through to the case-insensitive loop in ReadJson. Keys
        // come from nameof, so renaming an enum member changes the text that is accepted.
        NameMap = new Dictionary<string, OnlineDeviceProductCode>
        {
            { nameof(OnlineDeviceProductCode.UniCuBG11), OnlineDeviceProductCode.UniCuBG11 },
            { nameof(OnlineDeviceProductCode.UniCuBG35), OnlineDeviceProductCode.UniCuBG35 },
            { nameof(OnlineDeviceProductCode.BOG11),    OnlineDeviceProductCode.BOG11 },
            { nameof(OnlineDeviceProductCode.BOG35),    OnlineDeviceProductCode.BOG35 },
            { nameof(OnlineDeviceProductCode.UniCuBKG11), OnlineDeviceProductCode.UniCuBKG11 },
            { nameof(OnlineDeviceProductCode.UniCuBKG35), OnlineDeviceProductCode.UniCuBKG35 },
            { nameof(OnlineDeviceProductCode.BKG11),     OnlineDeviceProductCode.BKG11 },
            { nameof(OnlineDeviceProductCode.BKG35),     OnlineDeviceProductCode.BKG35 },
            { nameof(OnlineDeviceProductCode.UFC22_G11), OnlineDeviceProductCode.UFC22_G11 },
            { nameof(OnlineDeviceProductCode.UFC22_G35), OnlineDeviceProductCode.UFC22_G35 },
            { nameof(OnlineDeviceProductCode.Other),     OnlineDeviceProductCode.Other },
            { nameof(OnlineDeviceProductCode.UNKNOWN),  OnlineDeviceProductCode.UNKNOWN }
        };

        // Inverse of NameMap; an enum member added to the type but not listed here is written as
        // "UNKNOWN".
        ReverseMap = new Dictionary<OnlineDeviceProductCode, string>
        {
            { OnlineDeviceProductCode.UniCuBG11, nameof(OnlineDeviceProductCode.UniCuBG11) },
            { OnlineDeviceProductCode.UniCuBG35, nameof(OnlineDeviceProductCode.UniCuBG35) },
            { OnlineDeviceProductCode.BOG11,     nameof(OnlineDeviceProductCode.BOG11) },
            { OnlineDeviceProductCode.BOG35,     nameof(OnlineDeviceProductCode.BOG35) },
            { OnlineDeviceProductCode.UniCuBKG11, nameof(OnlineDeviceProductCode.UniCuBKG11) },
            { OnlineDeviceProductCode.UniCuBKG35, nameof(OnlineDeviceProductCode.UniCuBKG35) },
            { OnlineDeviceProductCode.BKG11,      nameof(OnlineDeviceProductCode.BKG11) },
            { OnlineDeviceProductCode.BKG35,      nameof(OnlineDeviceProductCode.BKG35) },
            { OnlineDeviceProductCode.UFC22_G11,  nameof(OnlineDeviceProductCode.UFC22_G11) },
            { OnlineDeviceProductCode.UFC22_G35,  nameof(OnlineDeviceProductCode.UFC22_G35) },
            { OnlineDeviceProductCode.Other,      nameof(OnlineDeviceProductCode.Other) },
            { OnlineDeviceProductCode.UNKNOWN,   nameof(OnlineDeviceProductCode.UNKNOWN) },
        };
    }

    /// <summary>
    /// Only a non-string token, such as the number 3, throws; null, empty or unrecognised text all
    /// come back as UNKNOWN.
    /// </summary>
    public override OnlineDeviceProductCode ReadJson(JsonReader reader, 
        Type objectType, 
        OnlineDeviceProductCode existingValue, 
        bool hasExistingValue, JsonSerializer serializer)
    {
        // Handle null token
        if (reader.TokenType == JsonToken.Null) return OnlineDeviceProductCode.UNKNOWN;

        // Only string tokens are accepted
        if (reader.TokenType != JsonToken.String)
            throw new JsonSerializationException($"Unexpected token {reader.TokenType} when reading OnlineDeviceProductCode.");

        // For a String token the value is the JSON text itself, so "" reaches the empty check
        // below.
        var asString = reader.Value?.ToString();

        // If empty or missing, return UNKNOWN
        if (string.IsNullOrEmpty(asString)) return OnlineDeviceProductCode.UNKNOWN;

        // First, try to map by known short names
        if (NameMap.TryGetValue(asString, out var fromName))
            return fromName;

        // Finally, try to match the names case-insensitively
        // This also covers unexpected casing like "unicubg11"
        foreach (var kv in NameMap)
        {
            // Linear scan over every entry, reached only after the exact lookup fails; for example
            // "unicubg11" matches the key "UniCuBG11" here and returns that member.
            if (string.Equals(kv.Key, asString, StringComparison.OrdinalIgnoreCase))
                return kv.Value;
        }

        // If we get here, default to UNKNOWN
        return OnlineDeviceProductCode.UNKNOWN;
    }

    public override void WriteJson(JsonWriter writer, 
        OnlineDeviceProductCode value,
        JsonSerializer serializer)
    {
        // Always write the short canonical name for maximal cross-service compatibility
        if (ReverseMap.TryGetValue(value, out var shortName))
        {
            // Writes a JSON string, never the numeric value, so ReadJson on another service can
            // parse it by name.
            writer.WriteValue(shortName);
        }
        else
        {
            // Fallback: unknown enum - write UNKNOWN
            writer.WriteValue(nameof(OnlineDeviceProductCode.UNKNOWN));
        }
    }
}
