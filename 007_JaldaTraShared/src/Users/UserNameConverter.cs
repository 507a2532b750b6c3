/*
 * Formats a person's name as "Last, First" when both parts are present, and otherwise as whichever
 * part is not blank.
 */
namespace JaldaTra.Shared.Users;

public static class UserNameConverter
{
    public static string GetFullName(string firstName, string lastName)
    {
        // Stays empty when both names are null, empty or whitespace, because no case below
        // matches.
        var fullName = "";

        switch (true)
        {
            // Both present: firstName "Ann" and lastName "Lee" give "Lee, Ann".
            case true when !string.IsNullOrWhiteSpace(firstName) && !string.IsNullOrWhiteSpace(lastName):
                fullName += lastName;
                fullName += ", ";
                fullName += firstName;
                break;
            case true when !string.IsNullOrWhiteSpace(firstName):
                fullName += firstName;
                break;
            case true when !string.IsNullOrWhiteSpace(lastName):
                fullName += lastName;
                break;
        }

        return fullName;
    }
}
