using JaldaTra.Shared;
using System;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.Users
{
    /// <summary>
    /// One grid row per user. Display Order 0 to 7 sets the column sequence, and captions are
    /// looked up in SharedStrings by key name. Id and IsAdmin carry no Display attribute, so they
    /// have no caption or order.
    /// </summary>
    public sealed class UserGridItem
    {
        /// <summary>
        /// Initialization for UserGridItem
        /// </summary>
        /// <param name="id">The id of the object</param>
        /// <param name="name">The name of the object</param>
        /// <param name="userRole">The user role of the object</param>
        /// <param name="privatePremises">The private premises of the object</param>
        /// <param name="registrationStatus">The registration status of the object</param>
        /// <param name="email">The email of the object</param>
        /// <param name="phoneNumber">The phone number of the object</param>
        /// <param name="company">The company of the object</param>
        /// <param name="title">The title of the object</param>
        /// <param name="isAdmin">Whether the user is an admin</param>
        public UserGridItem(Guid id, string name, string email, string userRole,
            string privatePremises, string registrationStatus, string phoneNumber, string title, string company, bool isAdmin)
        {
            // Assignments follow column order, not parameter order. The signature puts email third
            // and title before company. Every string parameter has the same type, so passing title
            // and company positionally in the wrong order still compiles and swaps the values.
            // Strings are stored as given, with no null or empty checks.
            Id = id;
            Name = name;
            UserRole = userRole;
            PrivatePremises = privatePremises;
            RegistrationStatus = registrationStatus;
            Company = company;
            Title = title;
            Email = email;
            PhoneNumber = phoneNumber;
            IsAdmin = isAdmin;
        }

        /// <summary>
        /// The id of the root object
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The name of the object
        /// </summary>
        [Display(Order = 0, Name = nameof(SharedStrings.Name), ResourceType = typeof(SharedStrings))]
        public string Name { get; set; }

        /// <summary>
        /// The user role of the object
        /// </summary>
        [Display(Order = 1, Name = nameof(SharedStrings.UserRole), ResourceType = typeof(SharedStrings))]
        public string UserRole { get; set; }

        /// <summary>
        /// The private premises of the object
        /// </summary>
        [Display(Order = 2, Name = nameof(SharedStrings.PrivatePremises), ResourceType = typeof(SharedStrings))]
        public string PrivatePremises { get; set; }

        /// <summary>
        /// The registration status of the object
        /// </summary>
        [Display(Order = 3, Name = nameof(SharedStrings.Status), ResourceType = typeof(SharedStrings))]
        public string RegistrationStatus { get; set; }

        /// <summary>
        /// The company of the object
        /// </summary>
        [Display(Order = 4, Name = nameof(SharedStrings.Company), ResourceType = typeof(SharedStrings))]
        public string Company { get; set; }

        /// <summary>
        /// The title of the object
        /// </summary>
        [Display(Order = 5, Name = nameof(SharedStrings.Title), ResourceType = typeof(SharedStrings))]
        public string Title { get; set; }

        /// <summary>
        /// The email of the user
        /// </summary>
        [Display(Order = 6, Name = nameof(SharedStrings.Email), ResourceType = typeof(SharedStrings))]
        public string Email { get; set; }

        /// <summary>
        /// The phone number of the object
        /// </summary>
        [Display(Order = 7, Name = nameof(SharedStrings.PhoneNumber), ResourceType = typeof(SharedStrings))]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Whether the user is an admin
        /// </summary>
        public bool IsAdmin { get; set; }
    }
}
