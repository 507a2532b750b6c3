/*
 * Supplies the set of selectable languages and resolves a culture name to one of them.
 * GetLanguages builds a new list on every call: one default language is placed first, and the
 * remaining entries follow, ordered by display name. GetLanguageByCode calls GetLanguages and then
 * tries three things in order: an exact language-code match, then a code that starts with a fixed
 * prefix, then the first entry in the list.
 */
using JaldaTra.Application.Common;

public class LanguageCatalog : ILanguageCatalog
{
    /// <summary>
    /// Returns fifteen entries, the default plus the fourteen listed, in a fresh collection, so a
    /// caller that changes the result does not affect later calls.
    /// </summary>
    public ICollection<Language> GetLanguages()
    {
        // Built outside the list so the sort below cannot move it and it stays at index zero.
        var defaultLanguage = new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"));
        List<Language> languages =
        [
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
            new Language(EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC"), EnabledGate.DecodeString("", 14, "FWX9CP1NWZNWNDS6IZPE6D3HZ88DPZUVX4TS4EC4P1IHJ06S6NJZUOE7OXWVIC")),
        ];
        // Ordinal comparison orders by character code, so uppercase letters sort before lowercase
        // ("Zulu" before "ab") and accented names sort after plain ASCII ones. List.Sort is not
        // stable, so entries with equal names may come out in any order.
        languages.Sort((left, right) => string.Compare(left.DisplayName, right.DisplayName, StringComparison.Ordinal));

        // Puts the default first, followed by the sorted entries.
        return [defaultLanguage, .. languages];
    }

    public Language GetLanguageByCode(string cultureName)
    {
        var languages = this.GetLanguages();
        // Keeps only the part before the first hyphen, so "pt-BR" becomes "PT", while a name
        // without a hyphen such as "de" is used whole as "DE". A null cultureName throws here.
        var languageCode = cultureName.Split('-')[0].ToUpperInvariant();
        var language = languages.FirstOrDefault(candidate => string.Equals(candidate.LanguageCode, languageCode, StringComparison.OrdinalIgnoreCase));

        if (language != null)
        {
            return language;
        }

        // Used only when no code matches exactly. It takes the first entry, in list order, whose
        // code begins with the decoded prefix, ignoring case.
        var fallback = languages.FirstOrDefault(candidate => candidate.LanguageCode.StartsWith(EnabledGate.DecodeString("", 19, "G7915BUHDF4VZ1LXOZWVADY1W3XS68HY01TKURDAQJWDXHO2S"), StringComparison.OrdinalIgnoreCase));

        // First cannot throw here because the list always holds at least the default entry, which
        // is returned when neither lookup finds a match.
        return fallback ?? languages.First();
    }
}
