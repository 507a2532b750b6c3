/*
 * Maps a user-right string to text, a UserRightDescription list, and info text.
 */
using JaldaTra.Application.Common;

public interface IUserRightCatalog
{
    string GetUserRightString(string userRight);
    List<UserRightDescription> GetUserRightDescriptions(string userRight);
    string GetUserRightInfo(string userRight);
}
