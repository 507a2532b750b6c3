/*
 * Backs a dialog for picking a time zone that has not been chosen yet. The constructor takes the
 * catalog ids and removes the ones already in use, then exposes the rest both as TimeZones and as
 * the filtered list. Each change to FilterText rebuilds FilteredTimeZones from the full TimeZones
 * list, so filters do not stack. Changing the selection runs validation again, so the Required
 * rule is checked against the new value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.AddTimeZoneDialog;

public partial class AddTimeZoneDialogViewModel : ObservableValidatorBase
{
    public AddTimeZoneDialogViewModel(List<string> availableTimeZonesList)
    {
        var timeZones = TimeZoneCatalog.GetTimeZoneIds();
        // Removes each catalog id that appears in the passed list. For example, a catalog of [A,
        // B, C] and a list of [B] leaves [A, C].
        timeZones.RemoveAll(availableTimeZonesList.Contains);

        TimeZones = timeZones.ToObservableCollection();
        // Until FilterText first changes, FilteredTimeZones is the same collection instance as
        // TimeZones.
        FilteredTimeZones = TimeZones;
    }

    public string DialogText { get; set; } = string.Empty;

    public string DialogTitle { get; set; } = string.Empty;

    public string IconPath { get; set; } = string.Empty;

    public string PrimaryButtonText { get; set; } = string.Empty;

    [ObservableProperty]
    private ObservableCollection<string> _timeZones;

    [ObservableProperty]
    [Required]
    private string _selectedTimeZone;

    /// <summary>
    /// ValidateAll runs after each change, so an error from Required appears or clears as the
    /// selection changes.
    /// </summary>
    partial void OnSelectedTimeZoneChanged(string value)
    {
        ValidateAll();
    }

    [ObservableProperty]
    private string _filterText = string.Empty;

    [ObservableProperty]
    private ObservableCollection<string> _filteredTimeZones;

    partial void OnFilterTextChanged(string value)
    {
        // Null is treated as empty text, and since Contains("") is true, every zone is shown.
        if (string.IsNullOrEmpty(value))
        {
            value = string.Empty;
        }

        // The match ignores case because both sides are lowercased. For example, the filter "PAC"
        // matches "Pacific Standard Time".
        FilteredTimeZones =
            TimeZones.Where(x => x.ToLower().Contains(value.ToLower())).ToObservableCollection();
    }
}
