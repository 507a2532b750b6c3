/*
 * View-model state for one relay's details, exposed as source-generated observable properties so a
 * view can bind to them. One command flips whether the relay details are shown and updates the
 * button caption to match. The feature count is derived from Features when read.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;

namespace dalbeNia.wpf.IxneZo.OnlineDevices;

public partial class RelayListViewModel : ObservableValidatorBase
{
    [ObservableProperty] private string _relayListText = string.Empty;
    [ObservableProperty] private string _relayStatusText = string.Empty;
    [ObservableProperty] private bool _relayHasData;
    [ObservableProperty] private bool _isRelayInfoShown;
    /// <summary>
    /// Starts as Show to agree with IsRelayInfoShown starting false.
    /// </summary>
    [ObservableProperty] private string _showHideButtonText = CommonStrings.Show;
    [ObservableProperty] private string _name;
    /// <summary>
    /// Plural format only when Count exceeds one, so zero and one both use the single-feature
    /// format, e.g. 3 gives the multiple text with 3 and 0 the one-feature text with 0.
    /// </summary>
    public string AmountOfFeatures => Features.Count > 1
        ? string.Format(OnlineModulesStrings.OnlineModuleProperties_MultipleFeatures, Features.Count)
        : string.Format(OnlineModulesStrings.OnlineModuleProperties_OneFeature, Features.Count);

    [ObservableProperty] private string _placementCode;
    [ObservableProperty] private string _premisesName;
    [ObservableProperty] private string _mode;
    [ObservableProperty] private string _unlockDuration;
    [ObservableProperty] private string _calendarName;
    [ObservableProperty] private string _calendarDescription;
    [ObservableProperty] private string _calendarValidityPeriod;
    [ObservableProperty] private string _calendarValidityPeriod2;
    /// <summary>
    /// Starts empty, so the count reads 0 until replaced.
    /// </summary>
    [ObservableProperty] private ICollection<string> _features = [];

    [RelayCommand]
    public virtual void ToggleRelayInfo()
    {
        IsRelayInfoShown = !IsRelayInfoShown;
        // Computed after the flip, so the caption names the next action, e.g. shown becomes true
        // and the caption becomes Hide.
        ShowHideButtonText = IsRelayInfoShown ? CommonStrings.Hide : CommonStrings.Show;
    }
}
