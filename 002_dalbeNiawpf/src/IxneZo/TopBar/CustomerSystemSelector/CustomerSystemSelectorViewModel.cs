/*
 * Backs the top bar's customer system picker. On construction it reads the selection state once to
 * build the list of other selectable systems and the current system's name. When the view passes a
 * chosen item, it updates the shown name and raises an event for subscribers to perform the
 * switch, skipping the item already selected. Header and tooltip texts are reloaded from string
 * resources when localization changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Login;
using dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection.Mappers;

namespace dalbeNia.wpf.IxneZo.TopBar.CustomerSystemSelector;

public partial class CustomerSystemSelectorViewModel : LocalizableObservableValidator
{
    /// <summary>
    /// Supplies the selected environment, id and item list; read in the constructor and again on
    /// each selection to compare ids.
    /// </summary>
    private readonly ISelectionState _customerSystemCache;

    public event EventHandler<CustomerSystemItem>? CustomerSystemChangeRequested;

    [ObservableProperty]
    private string _customerSystemHeader = TopBarStrings.CustomerSystemHeader;

    [ObservableProperty]
    private string _changeCustomerSystemTooltipText = TopBarStrings.ChangeCustomerSystemTooltip;

    [ObservableProperty]
    private string? _customerSystemName;

    [ObservableProperty]
    private ObservableCollection<CustomerSystemItem> _availableCustomerSystems = [];

    [ObservableProperty]
    private bool _hasMultipleCustomerSystems;

    [ObservableProperty]
    private bool _isPopupOpen;

    public CustomerSystemSelectorViewModel(IMessenger messenger, ILocalizationService localizationService,
        ISelectionState customerSystemCache)
        : base(messenger, localizationService)
    {
        _customerSystemCache = customerSystemCache;
        // This is the only call, so the list and name are never refreshed later by this class.
        PopulateCustomerSystems();
    }

    public override void UpdateLocalization()
    {
        CustomerSystemHeader = TopBarStrings.CustomerSystemHeader;
        ChangeCustomerSystemTooltipText = TopBarStrings.ChangeCustomerSystemTooltip;
    }

    /// <summary>
    /// Handles selection of a customer system from the list by updating the displayed name
    /// and notifying subscribers of the change request.
    /// </summary>
    /// <param name="value">The selected customer system item.</param>
    public void SelectCustomerSystem(CustomerSystemItem? value)
    {
        if (value == null) return;

        var customerSystemId = value.CustomerSystemId;
        var currentId = _customerSystemCache.GetSelectedId();
        // Choosing the current system again does nothing and no event fires; with no current id,
        // every item passes.
        if (currentId.HasValue && customerSystemId == currentId.Value) return;

        CustomerSystemName = value.DisplayName;

        CustomerSystemChangeRequested?.Invoke(this, value);
    }

    /// <summary>
    /// Populates the list of available customer systems and sets the currently selected system name.
    /// </summary>
    private void PopulateCustomerSystems()
    {
        var environment = _customerSystemCache.GetSelectedEnvironment();
        var currentId = _customerSystemCache.GetSelectedId();
        var customerSystems = _customerSystemCache.GetSelectedItems().ToList();

        // The current system is left out, so with systems A, B and C and B selected, the list
        // holds A and C.
        AvailableCustomerSystems = new ObservableCollection<CustomerSystemItem>(customerSystems
            .Where(c => !currentId.HasValue || c.CustomerSystemId != currentId.Value)
            .Select(c => c.ToCustomerSystemItem(environment)));

        // Counts the current system too, so two systems give true and a one-item list.
        HasMultipleCustomerSystems = customerSystems.Count > 1;

        var currentSystem = customerSystems.FirstOrDefault(c => currentId.HasValue && c.CustomerSystemId == currentId.Value);
        // If no item matches the current id, the earlier name is kept, which is null at
        // construction.
        CustomerSystemName = currentSystem?.CustomerSystemName ?? CustomerSystemName;
    }
}
