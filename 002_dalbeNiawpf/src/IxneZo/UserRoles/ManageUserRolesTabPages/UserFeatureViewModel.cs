/*
 * Groups UserFeatureItem entries under one feature and keeps a tri-state IsSelected, a "name
 * (selected/total)" title and a visibility flag in step with them. AddFeatureItem and
 * RemoveFeatureItem attach or detach a PropertyChanged handler on each item, so later selection
 * changes on any item refresh the title and aggregate state. Setting IsSelected to true or false
 * pushes that value to every item. Dispose detaches the handler from the current items.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class UserFeatureViewModel : ObservableObject, IDisposable
{
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ExpanderButtonText))]
    private bool _isFeatureExpanded;

    [ObservableProperty]
    private string _featureName = string.Empty;

    [ObservableProperty]
    private string _featureTitle = string.Empty;

    [ObservableProperty]
    private string _featureWarningTooltip = string.Empty;

    public string ExpanderButtonText => IsFeatureExpanded ? UserRightStrings.ExpanderButton_HideDescription : UserRightStrings.ExpanderButton_ShowDescription;

    [ObservableProperty]
    private bool? _isSelected;

    partial void OnIsSelectedChanged(bool? value)
    {
        // Null marks a mixed selection set by UpdateSelectionState, so it must not overwrite the
        // items.
        if (value.HasValue)
        {
            foreach (var feature in Items)
            {
                feature.IsSelected = value.Value;
            }
        }
    }

    [ObservableProperty]
    private ObservableCollection<UserFeatureItem> _items = [];

    public void AddFeatureItem(UserFeatureItem item)
    {
        // Items equal to one already held are ignored, so no item gets the handler twice.
        if (Items.Any(feature => feature.Equals(item)))
        {
            return;
        }

        Items.Add(item);
        item.PropertyChanged += OnFeatureItemPropertyChanged;

        UpdateSelectionCount();
        IsVisible = Items.Count > 0;
        // Adding to the collection does not run the Items setter, so the property change is raised
        // by hand.
        OnPropertyChanged(nameof(Items));
        UpdateSelectionState();
    }

    public void RemoveFeatureItem(UserFeatureItem item)
    {
        // The stored instance is looked up because the handler was attached to it, not necessarily
        // to the argument.
        var existingItem = Items.FirstOrDefault(feature => feature.Equals(item));

        if (existingItem is null)
        {
            return;
        }

        existingItem.PropertyChanged -= OnFeatureItemPropertyChanged;
        Items.Remove(existingItem);
        UpdateSelectionCount();
        IsVisible = Items.Count > 0;
        OnPropertyChanged(nameof(Items));
        UpdateSelectionState();
    }

    public void Dispose()
    {
        foreach (var item in Items)
        {
            item.PropertyChanged -= OnFeatureItemPropertyChanged;
        }

        GC.SuppressFinalize(this);
    }
    private void UpdateSelectionCount()
    {
        // For example, three items with two selected under the name Reports gives "Reports (2/3)".
        var selectedCount = Items.Count(i => i.IsSelected);
        FeatureTitle = $"{FeatureName} ({selectedCount}/{Items.Count})";
    }

    [RelayCommand]
    private void ExpandFeature()
    {
        IsFeatureExpanded = !IsFeatureExpanded;
    }

    [ObservableProperty]
    private bool _isVisible = false;

    [ObservableProperty]
    private bool _isWarningActive = false;

    private void OnFeatureItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A null property name means all properties changed, so it is treated as a selection
        // change.
        if (e.PropertyName is null || e.PropertyName.Equals(nameof(UserFeatureItem.IsSelected)))
        {
            UpdateSelectionCount();
            UpdateSelectionState();
        }
    }

    private void UpdateSelectionState()
    {
        // All returns true on an empty collection, so removing the last item sets IsSelected to
        // true.
        if (Items.All(item => item.IsSelected))
        {
            IsSelected = true;
        }
        else if (Items.All(item => !item.IsSelected))
        {
            IsSelected = false;
        }
        else
        {
            IsSelected = null;
        }
    }
}
