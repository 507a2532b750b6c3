/*
 * A view model for one device row. It holds the device's text fields, a nested list of further
 * device rows and a list of relays that the user can show or hide. Toggling the relays flips their
 * visibility and rewrites the button caption. InitText writes the caption for the current state
 * without flipping it.
 */
namespace dalbeNia.wpf.IxneZo.OnlineDevices
{
    using System;
    using System.Collections.ObjectModel;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using dalbeNia.wpf.Common;
    using System.Linq;
    public partial class DevicesListViewModel : ObservableValidatorBase
    {
        [ObservableProperty] private string? _productCode;
        [ObservableProperty] private string? _name;
        [ObservableProperty] private string? _type;
        [ObservableProperty] private string? _serialNumber;
        [ObservableProperty] private string? _programmingStatus;

        [ObservableProperty] private bool _showRelaysButton;
        [ObservableProperty] private string? _relaysButtonText;
        [ObservableProperty] private bool _isRelaysVisible;

        /// <summary>
        /// Children are the same view model type, so device rows can nest to any depth.
        /// </summary>
        [ObservableProperty] private ObservableCollection<DevicesListViewModel> _otherDevices = new();
        [ObservableProperty] private ObservableCollection<RelayListViewModel> _relays = new();
        public DevicesListViewModel() { }
        public Guid Id { get; set; }
        /// <summary>
        /// The RelayCommand attribute generates a ToggleRelaysCommand for bindings to call.
        /// </summary>
        [RelayCommand]
        public virtual void ToggleRelays()
        {
            IsRelaysVisible = !IsRelaysVisible;
            // The flag is flipped first, so the caption describes the new state. With 5 relays, 2
            // of which have data, the format gets 2 and 5.
            RelaysButtonText = IsRelaysVisible
              ? string.Format(NetworkModuleProperties.NetworkModulesStrings.NetworkModuleProperties_HideRelays,
                    Relays.Count(r => r.RelayHasData), Relays.Count)
              : string.Format(NetworkModuleProperties.NetworkModulesStrings.NetworkModuleProperties_ShowRelays,
                    Relays.Count(r => r.RelayHasData), Relays.Count);
        }

        /// <summary>
        /// Sets the caption from the current visibility and relay counts without changing
        /// visibility, for example after Relays has been filled.
        /// </summary>
        public void InitText()
        {
            if (IsRelaysVisible)
            {
                RelaysButtonText = string.Format(NetworkModuleProperties.NetworkModulesStrings.NetworkModuleProperties_HideRelays, Relays.Count(r => r.RelayHasData), Relays.Count);
            }
            else
            {
                RelaysButtonText = string.Format(NetworkModuleProperties.NetworkModulesStrings.NetworkModuleProperties_ShowRelays, Relays.Count(r => r.RelayHasData), Relays.Count);
            }
        }
    }
}
