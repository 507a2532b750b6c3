/*
 * Part of a premise item view model used when editing a user's private premises: it exposes
 * expander and linked-role display state, filters role shares to the current user, and deep-copies
 * validity periods when cloned. Equality and hashing use only Id. The relay commands toggle
 * expanders or, on applying validity changes, broadcast periods and time zone through the
 * messenger before clearing the modified flag.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using NodaTime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users.Private
{
	public partial class UserEditPrivatePremiseItemViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel>
	{
		public Guid AutomationId { get; set; }
		/// <summary>
		/// Re-filtered on each read, so it reflects IsSelected at the moment it is enumerated.
		/// </summary>
		public IEnumerable<RoleViewModel> SelectedLinkedRoles => LinkedRoles.Where(x => x.IsSelected);
		public string ExpanderButtonText => AreDetailsExpanded ? SharedStrings.HideDetails : SharedStrings.ShowDetails;
		public string UserExpanderButtonText => AreUsersDetailsExpanded ? CommonStrings.Hide : CommonStrings.Show;
		public ICollectionView ValidityPeriodsCollectionView => _validityPeriodsCollectionView;
		public bool IsLinkedRolesInfoShownInAddUserMode => !IsEditMode && IsSelected && LinkedRoles.Count > 0;
		public bool IsLinkedRolesInfoShownInEditUserMode => IsEditMode &&
			IsSelected && LinkedRoles.Count > 0;

		/// <summary>
		/// Does nothing without a user; otherwise appends only the shares whose OwnerId equals the
		/// user's Id.
		/// </summary>
		public void SetSharedRoles(List<RoleShare> sharedRolesByPremises)
		{
			if (_user == null) return;
			if (sharedRolesByPremises.Any()) _sharedRolesByUser.AddRange(sharedRolesByPremises.Where(srbp => srbp.OwnerId == _user.Id));
		}

		public bool HasValidityPeriodErrors() => _validityPeriods.Any(vp => vp.HasErrors);

		public object Clone()
		{
			// MemberwiseClone shares every reference field, so ValidityPeriods is swapped for a
			// new list to keep the clone's edits off the original.
			var clone = (UserEditPrivatePremiseItemViewModel)MemberwiseClone();
			clone.ValidityPeriods = [];
			// Only the first rebuilt period gets false; with three periods the flags are false,
			// true, true.
			var isNewVpSelected = false;
			foreach (var vp in ValidityPeriods)
			{
				clone.ValidityPeriods.Add(new ValidityPeriodViewModel(vp.Id, vp.AutomationId, _validityPeriodValidator, TimeZones, SelectedTimeZone, UserInterfaceConstants.Use24HourClock, vp.ValidFromDate, vp.ValidToDate, isNewVpSelected, _timeZoneHelper, _messenger, _localizationService, false));
				isNewVpSelected = true;
			}

			return clone;
		}

		/// <summary>
		/// Two items with the same Id are equal even if every other property differs.
		/// </summary>
		public bool Equals(UserEditPrivatePremiseItemViewModel? other)
		{
			if (ReferenceEquals(this, other)) return true;
			return other != null && Id.Equals(other.Id);
		}

		public override bool Equals(object? obj)
		{
			return ReferenceEquals(this, obj) || (obj is UserEditPrivatePremiseItemViewModel other && Equals(other));
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		[RelayCommand]
		private void ExpandCollapseLocks() => AreLocksDetailsExpanded = !AreLocksDetailsExpanded;

		[RelayCommand]
		private void ApplyValidityChanges()
		{
			var linkedRolesIds = LinkedRoles.Where(x => x.IsSelected).Select(x => x.Id).ToList();
			_messenger.Send(new SetValidityPeriodsToRolesMessage(ValidityPeriods, linkedRolesIds));
			// Unlike the first message, this one carries every linked role Id, selected or not.
			_messenger.Send(new Messages.PrivatePremisesSelectedTimeZoneChangedMessage(Id, PrivateRole.Id, SelectedTimeZone, LinkedRoles.Select(x => x.Id)));
			NotifyValidityPeriodChanged();
			// Cleared only after both messages are sent and the change is notified.
			IsValidityPeriodsModified = false;
		}

		[RelayCommand]
		private void DiscardValidityChanges() => IsValidityChangesExplanationDiscarded = true;

		[RelayCommand]
		private void ExpandCollapse() => AreDetailsExpanded = !AreDetailsExpanded;

		[RelayCommand]
		private void ExpandCollapseUsers() => AreUsersDetailsExpanded = !AreUsersDetailsExpanded;

		[RelayCommand]
		private void Expand() => AreDetailsExpanded = true;
	}
}
