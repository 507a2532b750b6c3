using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

/// <summary>
/// One lock row of a role feature (such as remote unlock) in the user-permissions tab: the lock it
/// stands for, whether the feature is selected for it, and whether it carries a warning. Written for
/// UserFeatureViewModel and UserPermissionsViewModel, which use it; two items are the same row when
/// they stand for the same lock.
/// </summary>
public partial class UserFeatureItem(Guid lockId) : ObservableObject, IEquatable<UserFeatureItem>
{
    [ObservableProperty]
    private bool _isSelected;

    [ObservableProperty]
    private bool _isWarningActive;

    [ObservableProperty]
    private string _name = string.Empty;

    public Guid Id { get; } = lockId;

    public bool Equals(UserFeatureItem? other) => other is not null && Id == other.Id;

    public override bool Equals(object? obj) => Equals(obj as UserFeatureItem);

    public override int GetHashCode() => Id.GetHashCode();
}
