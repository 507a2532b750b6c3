using System.Collections;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

/// <summary>
/// Sort order of the administrator selectors' lists: by last name, then first name, in the
/// current culture.
/// </summary>
public sealed class AdministratorInformationViewModelComparer : IComparer
{
    public int Compare(object? x, object? y)
    {
        if (x is not AdministratorInformationViewModel a || y is not AdministratorInformationViewModel b)
        {
            return Comparer.Default.Compare(x, y);
        }

        var byLastName = string.Compare(a.LastName, b.LastName, StringComparison.CurrentCulture);
        return byLastName != 0 ? byLastName : string.Compare(a.FirstName, b.FirstName, StringComparison.CurrentCulture);
    }
}
