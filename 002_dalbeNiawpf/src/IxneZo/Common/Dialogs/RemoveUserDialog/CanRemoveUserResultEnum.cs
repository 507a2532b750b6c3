namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RemoveUserDialog;

/// <summary>
/// Whether the dialog offers the removal: No while the user still holds an active, unblocked key
/// fob.
/// </summary>
public enum CanRemoveUserResultEnum
{
    Yes,
    No
}
