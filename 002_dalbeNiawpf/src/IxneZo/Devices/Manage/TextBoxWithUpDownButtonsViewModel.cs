using CommunityToolkit.Mvvm.ComponentModel;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

/// <summary>
/// The unlock-duration box of a relay lock: its value in seconds and the helper text shown under
/// it. RelayLockViewModel owns one, OnlinePageViewModel fills it from the relay lock's open time
/// and listens to its PropertyChanged for UnlockDurationInSeconds.
/// </summary>
public partial class TextBoxWithUpDownButtonsViewModel : ObservableObject
{
    [ObservableProperty]
    private int _unlockDurationInSeconds;

    [ObservableProperty]
    private string _unlockDurationHelperText = string.Empty;
}
