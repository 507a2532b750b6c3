using PhoneNumbers;
using System;
using System.Linq;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Messages;
using NodaTime;

namespace dalbeNia.wpf.IxneZo.Users.Private
{
    public partial class UserEditPrivatePremiseItemViewModel(
        IMessenger messenger) : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel>
    {
        private readonly IMessenger _messenger = messenger;

        #region Observables

        [ObservableProperty]
        public partial string? NotificationTextSharedRoleValidityChanged { get; set; }

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
        public partial bool AreThereMoreThanOneValidityPeriod { get; set; }

        [ObservableProperty]
        public partial bool IsExpanderButtonVisible { get; set; }

        [ObservableProperty]
        public partial string UnassignedText { get; set; }

        partial void OnTimeZonesChanged(ICollection<IIanaTimeZone> value)
        {
            // The combo box needs both more than one zone and a selected item. OnIsSelectedChanged
            // applies the same rule, so either change may come first.
            ShouldShowTimeZoneComboBox = value.Count > 1 && IsSelected;
            IanaTimeZones = value.Select(o => o.GetIanaId()).ToObservableCollection();
        }

        partial void OnSelectedTimeZoneChanged(string value)
        {
            // Only edits made after initialization count as pending, so the zone assigned while
            // loading does not mark the item as modified.
            switch (IsInitialized)
            {
                case true:
                    IsValidityPeriodsModified = true;
                    break;
            }

            // The new zone goes into every period's committed SelectedTimeZoneId, not its Temp
            // copy, so Discard keeps it.
            foreach (var validityPeriod in ValidityPeriods)
                validityPeriod.SelectedTimeZoneId = value;
        }

        partial void OnIsSelectedChanged(bool value)
        {
            ShouldShowTimeZoneComboBox = value && TimeZones.Count > 1;
            IsValidityPeriodControlContainerVisible = value;
            // A deselected item keeps its expander while it has linked roles, so those roles stay
            // reachable.
            IsExpanderButtonVisible = value || LinkedRoles.Any();

            // Every selection change is broadcast with the linked role ids, so listeners can
            // update the roles that share this premise.
            _messenger.Send(new PrivatePremisesSelectionChangedMessage(Id, PrivateRole.Id, value,
                LinkedRoles.Select(x => x.Id)));
        }

        partial void OnAreThereMoreThanOneValidityPeriodChanged(bool oldValue, bool newValue)
        {
            // Only a real flip of the flag is pushed down to every period; a same-value assignment
            // does nothing here.
            switch (oldValue)
            {
                case true when newValue is false:
                    {
                        foreach (var validityPeriod in ValidityPeriods)
                            validityPeriod.HasMultiplePeriods = false;

                        break;
                    }
                case false when newValue:
                    {
                        foreach (var validityPeriod in ValidityPeriods)
                            validityPeriod.HasMultiplePeriods = true;

                        break;
                    }
            }
        }

        #endregion

        [RelayCommand]
        public void ExpandCollapseLocks()
        {
            // Collapses and locks every period but leaves this item's own IsExpanded unchanged.
            foreach (var vp in ValidityPeriods)
            {
                vp.IsExpanded = false;
                vp.IsLocked = true;
            }
        }
        [RelayCommand]
        public void ApplyValidityChanges()
        {
            // Apply copies each Temp value into its committed field, and Discard copies the other
            // way. A field added to one method needs its pair in the other.
            IsExpanded = false;
            IsValidityPeriodsModified = false;

            foreach (var validityPeriod in ValidityPeriods)
            {
                validityPeriod.ValidFrom = validityPeriod.ValidFromTemp;
                validityPeriod.ValidUntil = validityPeriod.ValidUntilTemp;
                validityPeriod.SelectedTimeZoneId = validityPeriod.SelectedTimeZoneIdTemp;
                validityPeriod.IsLocked = true;
                validityPeriod.IsExpanded = false;
                validityPeriod.IsSelectedTemp = false;

                foreach (var reveals in validityPeriod.Reveals)
                {
                    reveals.Note = reveals.NoteTemp;
                    reveals.RevealType = reveals.RevealTypeTemp;
                    reveals.BeginMinutesOfDay = reveals.BeginMinutesOfDayTemp;
                    reveals.EndMinutesOfDay = reveals.EndMinutesOfDayTemp;
                    reveals.BeginTimeStrap = reveals.BeginTimeStrapTemp;
                    reveals.EndTimeStrap = reveals.EndTimeStrapTemp;
                    reveals.IsLocked = true;
                    reveals.IsExpanded = false;
                    reveals.IsSelectedTemp = false;
                    // Only Apply clears IsSelected on reveals; Discard leaves it unchanged.
                    reveals.IsSelected = false;
                }
            }
        }

        [RelayCommand]
        public void DiscardValidityChanges()
        {
            IsValidityPeriodsModified = false;

            foreach (var validityPeriod in ValidityPeriods)
            {
                validityPeriod.ValidFromTemp = validityPeriod.ValidFrom;
                validityPeriod.ValidUntilTemp = validityPeriod.ValidUntil;
                validityPeriod.SelectedTimeZoneIdTemp = validityPeriod.SelectedTimeZoneId;
                validityPeriod.IsLocked = true;

                foreach (var reveals in validityPeriod.Reveals)
                {
                    reveals.NoteTemp = reveals.Note;
                    reveals.RevealTypeTemp = reveals.RevealType;
                    reveals.BeginMinutesOfDayTemp = reveals.BeginMinutesOfDay;
                    reveals.EndMinutesOfDayTemp = reveals.EndMinutesOfDay;
                    reveals.BeginTimeStrapTemp = reveals.BeginTimeStrap;
                    reveals.EndTimeStrapTemp = reveals.EndTimeStrap;
                    reveals.IsLocked = true;
                    reveals.IsExpanded = false;
                    reveals.IsSelectedTemp = false;
                }
            }
        }

        [RelayCommand]
        public void ExpandCollapse()
        {
            switch (IsExpanded)
            {
                case true:
                    IsExpanded = false;
                    break;
                default:
                    IsExpanded = true;
                    break;
            }
        }
    }
}
