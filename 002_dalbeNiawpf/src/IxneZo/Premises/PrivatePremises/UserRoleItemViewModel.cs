/*
 * Represents a user role by an immutable Id and name, with equality and hashing defined by Id
 * alone, so comparisons and hashed lookups ignore the name.
 */
using System;

using dalbeNia.wpf.Common;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    public class UserRoleItemViewModel : ObservableValidatorBase, IDataEntity, IEquatable<UserRoleItemViewModel>
    {
        private readonly Guid _id;
        private readonly string _name;

        public UserRoleItemViewModel(Guid id, string name)
        {
            this._id = id;
            this._name = name;
        }

        /// <summary>
        /// Copies Id and Name; a null other throws before the body runs, since other.Id is read
        /// first.
        /// </summary>
        public UserRoleItemViewModel(UserRoleItemViewModel other)
            : this(other.Id, other.Name)
        {
        }

        /// <summary>
        /// Mirrors Name, so two roles with different Ids but the same name share an automation id.
        /// </summary>
        public string AutomationId => this.Name;

        public Guid Id => this._id;

        public string Name => this._name;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // Requires the exact runtime type, so a derived instance with the same Id is not
            // equal.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((UserRoleItemViewModel)obj);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public bool Equals(UserRoleItemViewModel other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // Two roles with the same Id but names Admin and Guest still compare equal.
            return this.Id.Equals(other.Id);
        }
    }
}
