using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Users.Private
{
    /// <summary>
    /// View-model for a private user in a specific premise (different validity).
    /// </summary>
    public partial class UserEditPrivatePremiseItemViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel>
    {
        #region Properties

        /// <summary>
        /// Collection of all roles that can be assigned to the user. Do not bind directly to this property, use SelectedRoles instead for selection purposes.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<RoleViewModel> _linkedRoles = null!;

        /// <summary>
        /// Gets or sets the number of locks or lock groups associated with this instance.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(LocksText))]
        private int _lockCount;

        /// <summary>
        /// Opening or closing the locks section must also refresh LocksExpanderButtonText.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(LocksExpanderButtonText))]
        private bool _areLocksDetailsExpanded;

        /// <summary>
        /// Drives the main details section. Bound views refresh the four properties named below
        /// only through these attributes, so the text and visibility that depend on this flag go
        /// stale if one is left out. IsSelected notifies three of the same properties, so keep both
        /// lists in step when a getter starts reading another field.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ExpanderButtonText))]
        [NotifyPropertyChangedFor(nameof(IsLinkedRolesInfoShownInEditUserMode))]
        [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
        [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
        private bool _areDetailsExpanded;

        /// <summary>
        /// Same pattern for the users section: UserExpanderButtonText follows this flag.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(UserExpanderButtonText))]
        private bool _areUsersDetailsExpanded;

        /// <summary>
        /// Raises only its own change, with no dependent property tied to it.
        /// </summary>
        [ObservableProperty]
        private bool _isInitialized;

        /// <summary>
        /// Gets or sets a value indicating whether the item is selected.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
        [NotifyPropertyChangedFor(nameof(IsLinkedRolesInfoShownInAddUserMode))]
        [NotifyPropertyChangedFor(nameof(ShowValidityPeriodAddButtonAsLastItem))]
        [NotifyPropertyChangedFor(nameof(IsLinkedRolesInfoShownInEditUserMode))]
        private bool _isSelected;

        /// <summary>
        /// Gets or sets a value indicating whether the validity periods are visible.
        /// </summary>
        [ObservableProperty]
        private bool _isValidityPeriodsVisible;

        /// <summary>
        /// Gets or sets a value indicating whether the roles can be edited.
        /// </summary>
        [ObservableProperty]
        private bool _isRolesEditable;

        /// <summary>
        /// true if editing users
        /// </summary>
        [ObservableProperty]
        private bool _isEditMode;

        #endregion
    }
}
