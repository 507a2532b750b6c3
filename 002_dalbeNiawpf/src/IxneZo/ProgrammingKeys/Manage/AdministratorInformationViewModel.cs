namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

/// <summary>
/// An administrator that a programming key can be linked to, as offered by the administrator
/// selectors: the user's id with the first and last name.
/// </summary>
public sealed class AdministratorInformationViewModel(Guid id, string firstName, string lastName)
{
    public Guid Id { get; } = id;

    public string FirstName { get; } = firstName;

    public string LastName { get; } = lastName;
}
