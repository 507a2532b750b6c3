/*
 * Holds one row of a user roles grid as plain get/set properties. Strings start empty and Tags
 * starts as an empty list, so a new row has no null values until a setter assigns one. Display
 * attributes give five properties an order from 0 (Name) to 4 (Tags) and a name used as a key into
 * SharedStrings for localized text.
 */
using System.Collections.Generic;
using dalbeNia.wpf.IxneZo.Common.Tags;
using System.ComponentModel.DataAnnotations;
using JaldaTra.Shared;
namespace dalbeNia.wpf.IxneZo.UserRoles
{
    public sealed class UserRolesGridItem
    {
        private int _locks;

        [Display(Order = 2, Name = "Locks", ResourceType = typeof(SharedStrings))]
        public int Locks { get => _locks; set => _locks = value; }

        private string _description = string.Empty;

        [Display(Order = 1, Name = "Description", ResourceType = typeof(SharedStrings))]
        public string Description { get => _description; set => _description = value; }

        private string _name = string.Empty;

        [Display(Order = 0, Name = "Name", ResourceType = typeof(SharedStrings))]
        public string Name { get => _name; set => _name = value; }

        private string _privatePremises = string.Empty;
        /// <summary>
        /// Unlike the ordered properties, this has no Display attribute, so it gets no order or
        /// localized name.
        /// </summary>
        public string PrivatePremises { get => _privatePremises; set => _privatePremises = value; }

        private string _timeRestrictions = string.Empty;

        [Display(Order = 3, Name = "AccessTimes", ResourceType = typeof(SharedStrings))]
        public string TimeRestrictions { get => _timeRestrictions; set => _timeRestrictions = value; }

        private string _users = string.Empty;
        /// <summary>
        /// Like PrivatePremises, this has no Display attribute.
        /// </summary>
        public string Users { get => _users; set => _users = value; }
        /// <summary>
        /// The setter stores whatever list reference it is given, so a caller can replace this
        /// empty default with another list or with null.
        /// </summary>
        private List<Tag> _tags = [];

        [Display(Order = 4, Name = "Tags", ResourceType = typeof(SharedStrings))]
        public List<Tag> Tags { get => _tags; set => _tags = value; }
    }
}
