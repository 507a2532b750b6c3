/*
 * Pairs a role access point view model with its time profiles view model and a group-selection
 * flag. Each setter raises a property-change notification, but only when the new value differs
 * from the current one. Changing the flag also raises AccessPointSelectionChanged. Clone builds a
 * copy by cloning both view models.
 */
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;
using System;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    public class AccessPointTimeProfiles : ObservableValidatorBase, ICloneable
    {
        private RoleAccessPointViewModel _accessPointViewModel;
        private bool _isAccessPointGroupSelected;
        private TimeProfilesControlViewModel _timeProfilesControlViewModel;

        /// <summary>
        /// Carries the new value of IsAccessPointGroupSelected, and is raised only when that flag
        /// actually changes.
        /// </summary>
        public event EventHandler<bool>? AccessPointSelectionChanged;

        public RoleAccessPointViewModel AccessPointViewModel
        {
            get => _accessPointViewModel;
            set
            {
                if (Equals(value, _accessPointViewModel)) return;

                _accessPointViewModel = value;
                OnPropertyChanged();
            }
        }

        public TimeProfilesControlViewModel TimeProfilesControlViewModel
        {
            get => _timeProfilesControlViewModel;
            set
            {
                if (Equals(value, _timeProfilesControlViewModel)) return;

                _timeProfilesControlViewModel = value;
                OnPropertyChanged();
            }
        }

        public bool IsAccessPointGroupSelected
        {
            get => _isAccessPointGroupSelected;
            set
            {
                if (_isAccessPointGroupSelected == value) return;
                _isAccessPointGroupSelected = value;
                OnPropertyChanged();
                // Raised after the property notification, so the property already holds the new
                // value when handlers run.
                AccessPointSelectionChanged?.Invoke(this, value);
            }
        }

        public object Clone()
        {
            // Both view models must be non-null here. The copy starts with no event subscribers,
            // so setting its flag notifies nobody.
            return new AccessPointTimeProfiles
            {
                TimeProfilesControlViewModel = (TimeProfilesControlViewModel)TimeProfilesControlViewModel.Clone(),
                AccessPointViewModel = (RoleAccessPointViewModel)AccessPointViewModel.Clone(),
                IsAccessPointGroupSelected = IsAccessPointGroupSelected
            };
        }
    }
}
