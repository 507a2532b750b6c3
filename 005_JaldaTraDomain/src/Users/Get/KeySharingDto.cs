/*
 * Carries an integer limit and remaining count, with no check relating them.
 */
namespace JaldaTra.Domain.Users.Get
{
    public class KeySharingDto
    {
        public int Limit
        {
            get;
            set;
        }

        public int Remaining
        {
            get;
            set;
        }
    }
}
