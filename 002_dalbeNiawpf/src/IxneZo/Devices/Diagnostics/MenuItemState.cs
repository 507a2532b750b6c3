namespace dalbeNia.wpf.IxneZo.Devices.Diagnostics;

/// <summary>
/// What the diagnostics-logs menu item shows: whether it is visible, whether it can be clicked,
/// and its header text.
/// </summary>
public record MenuItemState(bool IsVisible, bool IsEnabled, string Header);
