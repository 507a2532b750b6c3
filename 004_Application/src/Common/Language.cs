/*
 * Holds a language code and display name, and treats two instances as equal when both strings
 * match, hashing the same two fields.
 */
using System;

namespace JaldaTra.Application.Common;

public class Language(string languageCode, string displayName) : IEquatable<Language>
{
    public string DisplayName => displayName;
    public string LanguageCode => languageCode;

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Exact type match is required, so a derived instance never equals a plain Language with
        // the same strings.
        return obj.GetType() == GetType() && Equals((Language)obj);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(DisplayName, LanguageCode);
    }

    public bool Equals(Language? other)
    {
        if (ReferenceEquals(null, other)) return false;
        if (ReferenceEquals(this, other)) return true;
        // String == is ordinal and case-sensitive, so "en" and "EN" differ.
        return DisplayName == other.DisplayName && LanguageCode == other.LanguageCode;
    }
}
