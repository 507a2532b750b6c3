namespace dalbeNia.wpf.IxneZo.Devices.Manage;

/// <summary>
/// A product code offered in the manage-device page's product code list; ManageDevicePageViewModel
/// fills it from the cylinder list (or the fixed N500 code) and matches a loaded device's code by
/// Name, case-insensitively.
/// </summary>
public class SelectableProductCodeViewModel
{
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// The list shows the code itself.
    /// </summary>
    public override string ToString() => Name;
}
