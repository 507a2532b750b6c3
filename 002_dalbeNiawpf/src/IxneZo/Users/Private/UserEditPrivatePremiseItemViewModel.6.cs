using CommunityToolkit.Mvvm.ComponentModel;

using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Users.Private;

public partial class UserEditPrivatePremiseItemViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel>
{
    [ObservableProperty]
    private string _description;

    [ObservableProperty]
    private string _name;

    [ObservableProperty]
    private bool _isUserAssigned;

    [ObservableProperty]
    private Guid _id;

    /// <summary>
    /// Also notifies the computed explanation visibility, which has no field of its own to raise
    /// changes.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    [ObservableProperty]
    private bool _isValidityPeriodsModified;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    private bool _isValidityChangesExplanationDiscarded;

    /// <summary>
    /// Keeps the toggle label in step with this flag.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(ToggleTimeZonesText))]
    [ObservableProperty]
    private bool _areTimeZonesVisible;

    [ObservableProperty]
    private bool _shouldShowTimeZoneComboBox;

    [ObservableProperty]
    private bool _isValidityPeriodControlContainerVisible;

    [ObservableProperty]
    private bool _notifySharedRoleValidity;

    [NotifyPropertyChangedFor(nameof(IsValidityChangesExplanationVisible))]
    [ObservableProperty]
    private bool _showBannerForLinkedRoles;

    public string ToggleTimeZonesText => AreTimeZonesVisible ? "Dölj tidszoner" : "Visa tidszoner";
    /// <summary>
    /// Shown only while periods are modified and the explanation is not discarded, and never while
    /// IsSharedRole is true. Discarding hides it even if periods stay modified.
    /// </summary>
    public bool IsValidityChangesExplanationVisible => IsValidityPeriodsModified && !IsValidityChangesExplanationDiscarded && !IsSharedRole;
}
