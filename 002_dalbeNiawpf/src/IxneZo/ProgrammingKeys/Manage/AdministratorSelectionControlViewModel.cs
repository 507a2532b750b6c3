/*
 * View model for one administrator picker row: it holds the administrators to choose from, shows
 * them through a sorted collection view, and tracks the chosen one, which a validation attribute
 * checks. The generated property setters call the partial On...Changed hooks. These hooks rebuild
 * the sorted view and rename the automation IDs. An owner learns of removal or a new choice
 * through the two events.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage.Attributes;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

public partial class AdministratorSelectionControlViewModel :
    ObservableValidatorBase,
    ICloneable
{
    /// <summary>
    /// Base IDs: once an administrator is selected, the name is appended to each.
    /// </summary>
    private const string ComboBoxAutomationId = "ComboboxSelectAdministrator";
    private const string ButtonAutomationId = "ButtonRemoveAdministrator";

    /// <summary>
    /// Refers to the Administrators that are selectable from this control.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<AdministratorInformationViewModel> _availableAdministrators = [];

    /// <summary>
    /// Refers to the Administrator that is selected by this control.
    /// </summary>
    [AdministratorSelected]
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AvailableAdministrators))]
    private AdministratorInformationViewModel? _selectedAdministrator;

    /// <summary>
    /// Refers to the automation ID of the combo box.
    /// </summary>
    [ObservableProperty]
    private string? _automationIdForAdminComboBox;

    /// <summary>
    /// Refers to the automation ID of the remove button.
    /// </summary>
    [ObservableProperty]
    private string? _automationIdForRemoveButton;

    /// <summary>
    /// Refers to the list collection view for the available administrators.
    /// </summary>
    [ObservableProperty]
    private ListCollectionView? _availableAdministratorsListCollectionView;

    [ObservableProperty]
    private bool _isRemoveButtonVisible = true;

    [ObservableProperty]
    private bool _isEditable = true;

    /// <summary>
    /// Sets the base IDs so both controls have IDs before anything is selected.
    /// </summary>
    public AdministratorSelectionControlViewModel()
    {
        AutomationIdForAdminComboBox = ComboBoxAutomationId;
        AutomationIdForRemoveButton = ButtonAutomationId;
    }

    public event EventHandler? RemoveRequested;
    /// <summary>
    /// The tuple carries the new administrator first and the previous one second, matching the
    /// invoke in OnSelectedAdministratorChanged.
    /// </summary>
    public event EventHandler<(AdministratorInformationViewModel? selectedAdministrator,
        AdministratorInformationViewModel? oldAdministrator)>? SelectedAdministratorChanged;

    public object Clone()
    {
        throw new NotImplementedException("Cloning is not implemented for AdministratorSelectionControlViewModel.");
    }

    [RelayCommand]
    private void Remove()
    {
        // Only signals the owner; this view model does not remove itself from any list.
        RemoveRequested?.Invoke(this, EventArgs.Empty);
    }

    partial void OnAvailableAdministratorsChanged(
        ObservableCollection<AdministratorInformationViewModel>? value)
    {
        // Runs whenever a new collection instance is assigned, so the sorted view always wraps the
        // current list.
        AvailableAdministratorsListCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(AvailableAdministrators);
        // A custom comparer sorts the view without reordering the underlying collection.
        AvailableAdministratorsListCollectionView.CustomSort = new AdministratorInformationViewModelComparer();
        AvailableAdministratorsListCollectionView.Refresh();
    }

    partial void OnSelectedAdministratorChanged(
        AdministratorInformationViewModel? oldValue,
        AdministratorInformationViewModel? newValue)
    {
        // Clearing the selection keeps the last IDs and raises no event.
        if (newValue is null)
        {
            return;
        }

        // For last name "Doe" and first name "Ann" this gives
        // "ComboboxSelectAdministratorDoe_Ann".
        AutomationIdForAdminComboBox = ComboBoxAutomationId + newValue.LastName + "_" + newValue.FirstName;
        AutomationIdForRemoveButton = ButtonAutomationId + newValue.LastName + "_" + newValue.FirstName;
        // Raised only after both IDs are updated.
        SelectedAdministratorChanged?.Invoke(this, (newValue, oldValue));
    }
}
