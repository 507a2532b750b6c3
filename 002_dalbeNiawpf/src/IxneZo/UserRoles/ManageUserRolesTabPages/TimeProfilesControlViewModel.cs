using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using JaldaTra.Presentation;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages
{
    public partial class TimeProfilesControlViewModel : ObservableValidatorBase, ICloneable
    {
        private readonly ITimeConverter _dateTimeHelper;

        [ObservableProperty]
        [CustomValidation(typeof(TimeProfilesControlViewModel), nameof(HasToBeValid))]
        private bool _areTimeProfilesWeekdaySelectionsValid;

        [CustomValidation(typeof(TimeProfilesControlViewModel), nameof(HasToBeValid))]
        [ObservableProperty]
        private bool _areTimeProfilesDurationsValid;

        [ObservableProperty]
        private bool _use24HourClock;

        /// <summary>
        /// Raising change for both flags lets anything bound to them refresh when validation is
        /// switched on or off.
        /// </summary>
        [NotifyPropertyChangedFor(nameof(AreTimeProfilesDurationsValid))]
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(AreTimeProfilesWeekdaySelectionsValid))]
        private bool _ignoreValidation;

        [ObservableProperty]
        private string _errorMessage = string.Empty;

        private readonly ObservableCollection<TimeProfileViewModel> _timeProfiles = new ObservableCollection<TimeProfileViewModel>();

        public TimeProfilesControlViewModel(ITimeConverter dateTimeHelper)
        {
            _dateTimeHelper = dateTimeHelper;

            // Both flags start true because adding the default row below does not run validation.
            AreTimeProfilesDurationsValid = true;
            AreTimeProfilesWeekdaySelectionsValid = true;
            // This must be set before the default row is created, since the row receives this
            // clock setting.
            Use24HourClock = UserInterfaceConstants.Use24HourClock;

            CreateDefaultTimeProfile();
        }

        public event EventHandler TimeProfilesChanged;

        public ObservableCollection<TimeProfileViewModel> TimeProfiles => _timeProfiles;

        /// <summary>
        /// A false flag fails with InformationMissing unless the owning instance has
        /// IgnoreValidation set; if the context object is of another type, only the value decides.
        /// </summary>
        public static ValidationResult HasToBeValid(bool value, ValidationContext validationContext)
        {
            var instance = validationContext.ObjectInstance as TimeProfilesControlViewModel;

            if (instance != null)
            {
                if (instance.IgnoreValidation)
                    return ValidationResult.Success;

                if (!value)
                    return new ValidationResult(SharedStrings.InformationMissing);

                return ValidationResult.Success;
            }

            if (!value)
                return new ValidationResult(SharedStrings.InformationMissing);

            return ValidationResult.Success;
        }

        public void AddTimeProfile(TimeProfileViewModel viewModel)
        {
            TimeProfiles.Add(viewModel);
            viewModel.PropertyChanged += ProfileOnPropertyChanged;

            CheckValidityAndSendChangeNotification();
            // Visibility is set after validation here, so the first row shows weekdays even when
            // an added row did not.
            SetRemoveButtonVisibilityAfterAddOrRemove();
        }

        public void ClearTimeProfiles()
        {
            foreach (var profiles in TimeProfiles)
            {
                // Unsubscribing before clearing keeps removed rows from triggering validation
                // later; no change notification is raised here.
                profiles.PropertyChanged -= ProfileOnPropertyChanged;
            }

            TimeProfiles.Clear();
        }

        /// <summary>
        /// Changes the visibility of the 'remove' buttons. If we have only one time profile
        /// row, the button should not be visible. When we have more than one, the button should
        /// be visible for each row. Also, the days of the week should only appear in the first
        /// row. All the other rows should inherit the same days.
        /// </summary>
        public void SetRemoveButtonVisibilityAfterAddOrRemove()
        {
            if (!TimeProfiles.Any())
                return;

            // The first row always shows the weekdays, whichever row was removed.
            TimeProfiles.First().AreWeekdaysVisible = true;

            if (TimeProfiles.Count == 1)
            {
                TimeProfiles.ElementAt(0).IsRemoveButtonVisible = false;
                return;
            }

            foreach (var profile in TimeProfiles)
            {
                profile.IsRemoveButtonVisible = true;
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            var timeProfiles = new TimeProfilesControlViewModel(_dateTimeHelper)
            {
                // the constructor creates a default time profile, which is cleared below
                AreTimeProfilesDurationsValid = AreTimeProfilesDurationsValid,
                AreTimeProfilesWeekdaySelectionsValid = AreTimeProfilesWeekdaySelectionsValid,
                ErrorMessage = ErrorMessage
            };

            timeProfiles.TimeProfiles.Clear();

            foreach (var p in TimeProfiles)
            {
                var source = p;
                var cloned = (TimeProfileViewModel)source.Clone();
                // Cloned rows are wired to the clone's handler, so edits in the clone revalidate
                // the clone and not this instance.
                cloned.PropertyChanged += timeProfiles.ProfileOnPropertyChanged;
                timeProfiles.TimeProfiles.Add(cloned);
            }

            // The validity flags and error message are copied above, so the clone is not
            // revalidated here.
            timeProfiles.SetRemoveButtonVisibilityAfterAddOrRemove();

            return timeProfiles;
        }

        #endregion ICloneable Members

        [RelayCommand]
        private void AddTimeProfile()
        {
            CreateDefaultTimeProfile();
            CheckValidityAndSendChangeNotification();
        }

        [RelayCommand]
        private void RemoveTimeProfile(TimeProfileViewModel parameter)
        {
            // the 'Remove' button is not visible in this case, so it can't happen,
            // but we check this case just in case
            if (TimeProfiles.Count == 1)
                return;

            // Detaching first means the removed row can no longer trigger validation.
            parameter.PropertyChanged -= ProfileOnPropertyChanged;
            TimeProfiles.Remove(parameter);

            // safeguard: make sure that the first row has the weekdays set
            TimeProfiles[0].AreWeekdaysVisible = true;

            SetRemoveButtonVisibilityAfterAddOrRemove();
            CheckValidityAndSendChangeNotification();
        }

        private void CreateDefaultTimeProfile()
        {
            // Only the first row, created when the list is empty, gets true for the last argument
            // and shows the weekdays.
            var timeProfile = new TimeProfileViewModel(_dateTimeHelper, Use24HourClock, !TimeProfiles.Any())
            {
                // this is important, we don't want to have the remove button for only one row,
                // and we also don't want to have the days of the week for most rows because
                // they should be the same for each row.
                // this logic will be enforced in this class after new rows are added or removed.
                AreWeekdaysVisible = !TimeProfiles.Any(),
                IsRemoveButtonVisible = true
            };

            timeProfile.PropertyChanged += ProfileOnPropertyChanged;

            TimeProfiles.Add(timeProfile);

            SetRemoveButtonVisibilityAfterAddOrRemove();
        }

        private void ProfileOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // SetRemoveButtonVisibilityAfterAddOrRemove sets this on every row, so skipping it
            // stops each visibility change from re-running validation and raising
            // TimeProfilesChanged.
            if (e.PropertyName == "IsRemoveButtonVisible")
                return;

            CheckValidityAndSendChangeNotification();
        }

        private void CheckValidityAndSendChangeNotification()
        {
            // Weekday selections are checked first; if any row fails, this returns early, so the
            // duration flag keeps its last value and TimeProfilesChanged is not raised.
            AreTimeProfilesWeekdaySelectionsValid = TimeProfiles.All(t => t.IsTimeProfileDaysSelectionValid);
            if (!AreTimeProfilesWeekdaySelectionsValid)
            {
                ErrorMessage = TimeProfiles.Count == 1 ? UserRoleStrings.UserRolesTimeRestrictionsInvalidDatesOneRow : UserRoleStrings.UserRolesTimeRestrictionsInvalidDatesMultipleRows;
                return;
            }

            AreTimeProfilesDurationsValid = TimeProfiles.All(t => t.IsTimeProfileDurationValid);
            if (!AreTimeProfilesDurationsValid)
            {
                ErrorMessage = UserRoleStrings.UserRolesTimeRestrictionsInvalidDuration;
            }

            // Listeners are told of changes even when durations are invalid, but never when
            // weekday selections are invalid.
            TimeProfilesChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
