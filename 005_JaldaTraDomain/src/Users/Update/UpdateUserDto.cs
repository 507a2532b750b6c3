/*
 * Carries the user profile fields for an update as plain settable strings, with no validation or
 * defaults, so any field may be null or empty.
 */
namespace JaldaTra.Domain.Users.Update
{
    public class UpdateUserDto
    {
        public string Company
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Typed as a string rather than a DateTime, so no date format is enforced here and any
        /// parsing is left to the consumer.
        /// </summary>
        public string EmploymentEndDate
        {
            get;
            set;
        }

        public string FirstName
        {
            get;
            set;
        }

        public string Info1
        {
            get;
            set;
        }

        public string Info2
        {
            get;
            set;
        }

        public string Language
        {
            get;
            set;
        }

        public string LastName
        {
            get;
            set;
        }

        public string PhoneNumber
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }
    }
}
