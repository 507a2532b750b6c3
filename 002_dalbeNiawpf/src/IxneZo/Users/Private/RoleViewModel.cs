
/*
 * Holds one role's data for binding: a name, an id, enabled and selected flags, access point
 * strings and the role's user feature view models. Each setter only stores its value, with no
 * checks and no change notification, so a bound view shows a new value only when it reads the
 * property again.
 */
namespace dalbeNia.wpf.IxneZo.Users.Private
{
    using System;
    using System.Collections.Generic;

    public class RoleViewModel
    {
        /// <summary>
        /// The getter returns this same list object, so callers that add or remove entries change
        /// the role's list directly, and a null assigned through the setter is stored as given.
        /// </summary>
        private List<string> accessPoints;
        private bool isEnabled;
        private bool isSelected;
        private string name;
        private IEnumerable<UserFeatureViewModel> userFeatures;
        private Guid id;

        public List<string> AccessPoints
        {
            get
            {
                return accessPoints;
            }

            set
            {
                accessPoints = value;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                isEnabled = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public IEnumerable<UserFeatureViewModel> UserFeatures
        {
            get
            {
                return userFeatures;
            }

            set
            {
                userFeatures = value;
            }
        }

        public Guid Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }
    }
}
