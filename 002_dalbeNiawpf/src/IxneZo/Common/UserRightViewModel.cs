using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.Common;

/// <summary>
///     UserRight presentation model used by the expandable user right list cards.
/// </summary>
public partial class UserRightViewModel : ObservableObject
{
    /// <summary>
    /// Read only to decide whether assigning a parent may clear IsSet.
    /// </summary>
    private readonly bool _currentUserHasAccessRight;

    /// <summary>
    ///     Creates a presentation model for one user right item and its optional hierarchy state.
    /// </summary>
    /// <param name="userRight">
    ///     The user right identifier.
    /// </param>
    /// <param name="userRightName">
    ///     The display name for this user right.
    /// </param>
    /// <param name="userRightDescriptions">
    ///     The list to populate with localized descriptions for this user right.
    /// </param>
    /// <param name="isSet">
    ///     Whether the user right is currently granted to the selected user.
    /// </param>
    /// <param name="isEnabled">
    ///     Whether the user right is enabled and can be changed.
    /// </param>
    /// <param name="currentUserHasAccessRight">
    ///     Whether the current logged-in user has this access right.
    /// </param>
    public UserRightViewModel(string userRight, string userRightName,
        List<UserRightDescription> userRightDescriptions, bool isSet, bool isEnabled, bool currentUserHasAccessRight)
    {
        UserRight = userRight;
        UserRightName = userRightName;
        UserRightDescriptions = userRightDescriptions;
        // Assigns the backing field so that OnIsSetChanged does not run here. Construction raises
        // no UserRightIsSetChanged event, and ShowItem stays true until a parent is assigned.
        _isSet = isSet;
        IsEnabled = isEnabled;
        _currentUserHasAccessRight = currentUserHasAccessRight;
    }

    /// <summary>
    ///     Gets a value indicating whether this item is shown, based on its own state and that of its parent item.
    /// </summary>
    [ObservableProperty]
    private bool _showItem = true;

    /// <summary>
    ///     Gets or sets, but does not set back to the LogicProxy, the database value that this UserRightViewModel represents.
    /// </summary>
    [ObservableProperty]
    private string _userRight = string.Empty;

    /// <summary>
    ///     Gets the localized user right name.
    /// </summary>
    [ObservableProperty]
    private string _userRightName = string.Empty;

    /// <summary>
    ///     Gets the localized descriptions for this user right item.
    /// </summary>
    [ObservableProperty]
    private List<UserRightDescription> _userRightDescriptions = new();

    /// <summary>
    ///     Gets a localized info text explaining the dependency between this user right and its parent, if this user right has
    ///     a parent.
    /// </summary>
    [ObservableProperty]
    private string _userRightInfo = string.Empty;

    /// <summary>
    ///     Raised when <see cref="IsSet" /> changes.
    /// </summary>
    public event EventHandler? UserRightIsSetChanged;

    /// <summary>
    ///     Gets the button text that matches the selected user right description state.
    /// </summary>
    public string ExpanderButtonText =>
        AreDescriptionsExpanded
            ? UserRightStrings.ExpanderButton_HideDescription
            : UserRightStrings.ExpanderButton_ShowDescription;

    [RelayCommand]
    private void ExpandCollapse()
    {
        // Also raises a change for ExpanderButtonText through NotifyPropertyChangedFor.
        AreDescriptionsExpanded = !AreDescriptionsExpanded;
    }

    /// <summary>
    ///     Updates whether this user right item is shown; it is hidden only when its parent user right and this user right
    ///     are both not set.
    /// </summary>
    private void UpdateShowItemFlag()
    {
        // ShowItem is false only with a parent where both IsSet values are false. Without a parent
        // the item is always shown.
        if (ParentUserRight == null)
            ShowItem = true;
        else if (ParentUserRight != null && ParentUserRight.IsSet && IsSet)
            ShowItem = true;
        else if (ParentUserRight != null && ParentUserRight.IsSet && !IsSet)
            ShowItem = true;
        else if (ParentUserRight != null && !ParentUserRight.IsSet && IsSet)
            ShowItem = true;
        else if (ParentUserRight != null && !ParentUserRight.IsSet && !IsSet)
            ShowItem = false;
    }

    partial void OnIsSetChanged(bool value)
    {
        // Updates ShowItem before notifying listeners, so handlers read the new visibility.
        UpdateShowItemFlag();
        // The event carries no data, so handlers read IsSet from the sender.
        UserRightIsSetChanged?.Invoke(this, EventArgs.Empty);
    }

    partial void OnParentUserRightChanged(UserRightViewModel value)
    {
        // Only when the current user holds this right is a child under an ungranted parent
        // cleared. Setting IsSet this way raises UserRightIsSetChanged. This runs only when the
        // parent reference changes, so a later change of the parent's IsSet is not observed here.
        if (_currentUserHasAccessRight && ParentUserRight != null && !ParentUserRight.IsSet)
            IsSet = false;
        // Still needed when IsSet was not changed above, because the generated setter calls
        // OnIsSetChanged only for a different value.
        UpdateShowItemFlag();
    }

    /// <summary>
    ///     Gets or sets a value indicating whether this user right item is set.
    /// </summary>
    [ObservableProperty]
    private bool _isSet;

    /// <summary>
    ///     Gets or sets the parent user right.
    /// </summary>
    [ObservableProperty]
    private UserRightViewModel _parentUserRight;

    /// <summary>
    ///     Gets or sets a value indicating whether the available descriptions are expanded.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ExpanderButtonText))]
    private bool _areDescriptionsExpanded;

    /// <summary>
    ///     Gets or sets a value indicating whether this user right item can be changed.
    /// </summary>
    [ObservableProperty]
    private bool _isEnabled;
}
