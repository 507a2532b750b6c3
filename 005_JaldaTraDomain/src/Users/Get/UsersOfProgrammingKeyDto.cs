/*
 * Pairs a user list with a flag; Data starts empty, not null.
 */
namespace JaldaTra.Domain.Users.Get
{
    public class UsersOfProgrammingKeyDto
    {
        public bool HasVisibilityToAllItems { get; set; }

        public List<UserDto> Data { get; set; } = new();
    }
}
