/*
 * Partial change handlers for the premise item view model react to generated property changes.
 * They keep time zone combo box and expander visibility in step with selection, push the chosen
 * time zone to every validity period, announce selection changes through the messenger, and sync
 * each period's multiple-period flag.
 */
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
    public partial class UserEditPrivatePremiseItemViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel>
    {

        #region Observables

        partial void OnTimeZonesChanged(ICollection<TimeZoneMapping> value)
        {
            // The combo box needs both conditions, so a single mapping or an unselected item hides
            // it.
            ShouldShowTimeZoneComboBox = value.Count > 1 && IsSelected;
            IanaTimeZones = value.Select(o => o.Iana).ToObservableCollection();
        }

        partial void OnSelectedTimeZoneChanged(string value)
        {
            // Before initialization a time zone assignment does not mark the periods as modified.
            switch (IsInitialized)
            {
                case true:
                    IsValidityPeriodsModified = true;
                    break;
            }

            foreach (var validityPeriod in ValidityPeriods)
                validityPeriod.SelectedTimeZoneId = value;
        }

        partial void OnIsSelectedChanged(bool value)
        {
            ShouldShowTimeZoneComboBox = value && TimeZones.Count > 1;
            IsValidityPeriodControlContainerVisible = value;
            // The expander stays visible on deselection when linked roles exist.
            IsExpanderButtonVisible = value || LinkedRoles.Any();

            // The message carries this item's id, the role id, the new state and all linked role
            // ids.
            _messenger.Send(new PrivatePremisesSelectionChangedMessage(Id, PrivateRole.Id, value,
                LinkedRoles.Select(x => x.Id)));
        }

        partial void OnAreThereMoreThanOneValidityPeriodChanged(bool oldValue, bool newValue)
        {
            // Flags change only on a real transition between true and false.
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


    }
}
