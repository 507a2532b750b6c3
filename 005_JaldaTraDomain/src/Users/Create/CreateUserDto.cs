/*
 * Gathers ten text fields describing a user. The constructor sets every one of them, and each
 * stays a plain string with no checks or trimming, so empty or null values pass straight through.
 */
namespace JaldaTra.Domain.Users.Create
{
    public class CreateUserDto
    {
        /// <summary>
        /// Parameter order differs from property order: email comes before company here, so
        /// positional callers must follow this list rather than the properties below.
        /// </summary>
        public CreateUserDto(
            string firstName,
            string lastName,
            string email,
            string company,
            string employmentEndDate,
            string info1,
            string info2,
            string language,
            string phoneNumber,
            string title)
        {
            FirstName = firstName;
            LastName = lastName;
            Company = company;
            Email = email;
            EmploymentEndDate = employmentEndDate;
            Info1 = info1;
            Info2 = info2;
            Language = language;
            PhoneNumber = phoneNumber;
            Title = title;
        }

        public string Company { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Kept as a string, so no date parsing or format check happens in this class.
        /// </summary>
        public string EmploymentEndDate { get; set; }
        public string FirstName { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Language { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string Title { get; set; }
    }
}
