/*
 * Holds the display and edit state of one permission of a given PermissionType, with the MVVM
 * toolkit generating the bindable properties and the toggle command. Changing IsSet marks the item
 * edited, and expansion picks the button caption.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Shared.Users;
using System;
using System.Collections.Generic;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class UserPermissionViewModel : ObservableObject, ICloneable
{
    [ObservableProperty]
    private bool _isSet;

    [ObservableProperty]
    private bool _isVisible;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ExpanderButtonText))]
    private bool _isPermissionExpanded;

    [ObservableProperty]
    private string _description;

    [ObservableProperty]
    private string _permissionInfoTitle;

    [ObservableProperty]
    private ICollection<string> _permissionAbilities = new List<string>();

    private readonly PermissionType _type;

    public UserPermissionViewModel(PermissionType type)
    {
        _type = type;
    }

    public PermissionType Type => _type;

    public string ExpanderButtonText => IsPermissionExpanded ? Common.UserRightStrings.ExpanderButton_HideDescription
                                            : Common.UserRightStrings.ExpanderButton_ShowDescription;

    private bool _edited;
    /// <summary>
    /// Raises no change notification. The generated IsSet setter calls OnIsSetChanged, which sets
    /// it, only when the value really changes.
    /// </summary>
    public bool Edited
    {
        get => _edited;
        set => _edited = value;
    }

    public object Clone()
    {
        // Shallow copy: the clone shares the same PermissionAbilities collection with the
        // original.
        return MemberwiseClone();
    }

    /// <summary>
    /// Generates ExpandPermissionCommand.
    /// </summary>
    [RelayCommand]
    private void ExpandPermission()
    {
        IsPermissionExpanded = !IsPermissionExpanded;
    }

    partial void OnIsSetChanged(bool value)
    {
        Edited = true;
    }
}
