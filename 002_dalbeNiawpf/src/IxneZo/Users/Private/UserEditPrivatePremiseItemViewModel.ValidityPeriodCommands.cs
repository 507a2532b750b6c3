/*
 * Handles the commands and callbacks for one premise item's validity periods: toggling time-zone
 * display, adding and ending periods, opening the roles page and reacting to banner messages. Each
 * added period reports finished validation back here, and conflicts are checked through the
 * validity period helper against the shared _validityPeriods list. The collection-changed handler
 * keeps each period's HasMultiplePeriods flag and the item's derived properties in step with the
 * period count. Most changes set IsValidityPeriodsModified.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.UserRoles;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Validations;
using JaldaTra.Presentation;
using NodaTime;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Users.Private
{
    public partial class UserEditPrivatePremiseItemViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel?>
    {
        [RelayCommand]
        private void ShowOrHideTimeZones()
        {
            // The item's flag is flipped first and then copied to every period, so all periods
            // show or hide time zones together.
            AreTimeZonesVisible = !AreTimeZonesVisible;

            foreach (var period in ValidityPeriods)
            {
                period.AreTimeZonesVisible = AreTimeZonesVisible;
            }
        }

        [RelayCommand]
        private void NavigateToRoles()
        {
            _messenger.Send(new OpenWizardPageMessage<EditUserRolesViewModel>());
        }

        [RelayCommand]
        private void EndValidityPeriod(ValidityPeriodViewModel periodToEnd)
        {
            // An ended period that is not new stays in the collection with IsEnded set, and its
            // errors are cleared so it no longer shows any. Only a new period is removed outright.
            periodToEnd.IsEnded = true;
            periodToEnd.ClearAllErrors();

            if (periodToEnd.IsNew)
            {
                ValidityPeriods.Remove(periodToEnd);
            }

            // Only periods that are not ended count. For example, three periods with one ended
            // gives 2 > 1, so the flag is true.
            AreThereMoreThanOneValidityPeriod = ValidityPeriods.Count(period => !period.IsEnded) > 1;
            ValidityPeriodsCollectionView.Refresh();

            // Ending a period can settle overlaps with the others, so each remaining period's
            // failing properties are validated and conflict-checked again.
            foreach (var period in _validityPeriods.Where(period => !period.IsEnded))
            {
                // The error list is copied with ToList before ClearAllErrors changes the set it
                // came from.
                foreach (var property in period.GetPropertiesWithError().ToList())
                {
                    period.ClearAllErrors();
                    period.Validate(property);
                    CheckValidityPeriodConflicts(period, property);
                }
            }

            IsValidityPeriodsModified = true;
        }

        [RelayCommand]
        private void ExpandAndMarkAsSelected()
        {
            IsSelected = !IsSelected;
            AreDetailsExpanded = IsSelected;
        }

        [RelayCommand]
        private void AddValidityPeriod()
        {
            ValidityPeriodViewModel period = new(GetNextAutomationIdForValidityPeriod(), _validityPeriodValidator, TimeZones, SelectedTimeZone,
                UserInterfaceConstants.Use24HourClock, AreTimeZonesVisible, true, _timeZoneHelper,
                 _messenger, _localizationService, false);

            // After each property is validated, the new period is checked against the other
            // periods for conflicts.
            period.ValidationComplete += (sender, propertyName) =>
            {
                CheckValidityPeriodConflicts(sender as ValidityPeriodViewModel, propertyName);
            };

            // ValidityChanging is hooked up only when NotifySharedRoleValidity is false.
            if (!NotifySharedRoleValidity)
            {
                period.ValidityChanging += OnValidityPeriodChanged;
            }

            ValidityPeriods.Add(period);
            ValidityPeriodsCollectionView.Refresh();
            AreThereMoreThanOneValidityPeriod = ValidityPeriods.Count > 1;
            // The new period is checked once right away, on ValidFromDate, so a clash with
            // existing periods shows before the user edits it.
            CheckValidityPeriodConflicts(period, nameof(period.ValidFromDate));
        }

        private void OnBannerVisibilityChanged(object recipient, PrivatePremisesBannerVisibilityMessage message)
        {
            // Banner messages for other roles' premises are ignored.
            if (message.PremiseRoleId == PrivateRole.Id)
            {
                ShowBannerForLinkedRoles = message.ShowBanner;
            }
        }

        private void ValidityPeriods_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            IsValidityPeriodsModified = true;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    IList? newItems = e.NewItems;
                    // A count of exactly 2 after an add means the list has just grown from one
                    // period to two, so every period is marked as one of several.
                    if (newItems != null && newItems.Count > 0 && ValidityPeriods.Count == 2)
                    {
                        foreach (var period in ValidityPeriods)
                        {
                            period.HasMultiplePeriods = true;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    IList? oldItems = e.OldItems;
                    // A count of 1 after a removal means a single period is left, so the flag is
                    // cleared again.
                    if (oldItems != null && oldItems.Count > 0 && ValidityPeriods.Count == 1)
                    {
                        foreach (var period in ValidityPeriods)
                        {
                            period.HasMultiplePeriods = false;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                default:
                    break;
            }

            // The bindings that depend on the collection and on its count are refreshed after any
            // kind of change.
            OnPropertyChanged(nameof(ValidityPeriods));
            AreThereMoreThanOneValidityPeriod = ValidityPeriods.Count > 1;
            OnPropertyChanged(nameof(ExpanderButtonText));
            OnPropertyChanged(nameof(IsValidityChangesExplanationVisible));
        }

        private void CheckValidityPeriodConflicts(ValidityPeriodViewModel? sender, string propertyName)
        {
            // End dates and overlaps are checked before the per-property conflict check. When that
            // check returns true, IsValidityPeriodsModified is left unchanged.
            _validityPeriodHelper.CheckValidityPeriodsEndDatesAndOverlapping(sender, _validityPeriods);

            if (_validityPeriodHelper.CheckValidityPeriodConflicts(sender, propertyName, _validityPeriods))
            {
                return;
            }

            IsValidityPeriodsModified = true;
        }

        [RelayCommand]
        private void ValidityPeriodChanged(Guid roleId)
        {
            NotifyValidityPeriodChanged();
        }
    }
}
