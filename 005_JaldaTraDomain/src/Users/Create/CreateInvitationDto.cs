/*
 * Wraps a list of Instructions; the constructor keeps the caller's list itself, not a copy.
 */
using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Users.Create
{
    public class CreateInvitationDto
    {
        public CreateInvitationDto(List<Instructions> instructions)
        {
            Instructions = instructions;
        }
        public List<Instructions> Instructions { get; set; }
    }
}
