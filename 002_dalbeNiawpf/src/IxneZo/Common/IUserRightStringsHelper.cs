using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.Common;

/// <summary>
/// The user-right texts that the administrator-role pages look up; registered for
/// UserRightStringsHelper in the container.
/// </summary>
public interface IUserRightStringsHelper
{
    string GetUserRightString(string userRight);

    List<UserRightDescription> GetUserRightDescriptions(string userRight);

    string GetUserRightInfo(string userRight);
}
