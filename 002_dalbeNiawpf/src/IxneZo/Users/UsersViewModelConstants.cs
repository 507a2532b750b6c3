namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Patterns of the users page's generated regexes (UsersPageViewModel.BlockKeyMenu). Nothing in the first
/// commit gives them or calls the regexes; each matches the notice its name tells of.
/// </summary>
internal static class UsersViewModelConstants
{
    public const string AddedUserRegexPattern = @"(?i)\buser\b.*\badded\b";
    public const string UpdatedUserRegexPattern = @"(?i)\buser\b.*\bupdated\b";
    public const string DeletedUserRegexPattern = @"(?i)\buser\b.*\b(deleted|removed)\b";
}
