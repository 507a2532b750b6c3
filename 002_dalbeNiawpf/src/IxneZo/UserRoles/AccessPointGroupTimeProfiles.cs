using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;
using JaldaTra.Shared;
using System;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    public class AccessPointGroupTimeProfiles : ObservableValidatorBase, ICloneable
    {
        private TimeConverter _dateTimeHelper;
        private RoleAccessPointGroupViewModel _accessPointGroupViewModel;
        private bool _isAccessPointGroupSelected;
        private TimeProfilesControlViewModel _timeProfilesControlViewModel;

        /// <summary>
        /// A fresh TimeProfilesControlViewModel is made here, so the property is never null unless
        /// a caller sets it to null.
        /// </summary>
        public AccessPointGroupTimeProfiles(
            TimeConverter dateTimeHelper)
        {
            _dateTimeHelper = dateTimeHelper;
            _timeProfilesControlViewModel = new TimeProfilesControlViewModel(_dateTimeHelper);
        }

        public RoleAccessPointGroupViewModel AccessPointGroupViewModel
        {
            get { return _accessPointGroupViewModel; }
            set
            {
                // Uses object.Equals, so an Equals override on the view model type decides whether
                // an assignment is ignored.
                if (Equals(value, _accessPointGroupViewModel))
                {
                    return;
                }

                _accessPointGroupViewModel = value;
                OnPropertyChanged(nameof(AccessPointGroupViewModel));
            }
        }

        public bool IsAccessPointGroupSelected
        {
            get { return _isAccessPointGroupSelected; }
            set
            {
                if (_isAccessPointGroupSelected == value)
                {
                    return;
                }

                _isAccessPointGroupSelected = value;
                OnPropertyChanged(nameof(IsAccessPointGroupSelected));
                OnPropertyChanged(nameof(IsAccessPointGroupSelected));
            }
        }

        public TimeProfilesControlViewModel TimeProfilesControlViewModel
        {
            get { return _timeProfilesControlViewModel; }
            set
            {
                if (Equals(value, _timeProfilesControlViewModel))
                {
                    return;
                }

                _timeProfilesControlViewModel = value;
                OnPropertyChanged(nameof(TimeProfilesControlViewModel));
            }
        }

        /// <summary>
        /// The TimeConverter is passed on as the same instance, not copied. The initializer runs
        /// after the constructor, so the cloned TimeProfilesControlViewModel replaces the one the
        /// constructor just created. Both view models are cloned so that edits to the copy leave
        /// the original unchanged. AccessPointGroupViewModel and TimeProfilesControlViewModel must
        /// be non-null here, or the Clone calls throw NullReferenceException.
        /// </summary>
        public object Clone()
        {
            return new AccessPointGroupTimeProfiles(_dateTimeHelper)
            {
                IsAccessPointGroupSelected = IsAccessPointGroupSelected,
                TimeProfilesControlViewModel = (TimeProfilesControlViewModel)TimeProfilesControlViewModel.Clone(),
                AccessPointGroupViewModel = (RoleAccessPointGroupViewModel)AccessPointGroupViewModel.Clone(),
            };
        }
    }
}
