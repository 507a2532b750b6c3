/*
 * Lists Language entries and finds one by its code.
 */
using JaldaTra.Application.Common;

public interface ILanguageCatalog
{
    ICollection<Language> GetLanguages();
    Language GetLanguageByCode(string code);
}
