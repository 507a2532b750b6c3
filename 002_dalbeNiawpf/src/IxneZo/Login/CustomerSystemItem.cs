/*
 * Holds one selectable customer system (id, display name, region, environment and selection flag)
 * as fields that the toolkit's ObservableProperty generator exposes as change-notifying
 * properties.
 */
using System;
using dalbeNia.wpf.Common;
using CommunityToolkit.Mvvm.ComponentModel;
using JaldaTra.Application.CustomerSystem;

namespace dalbeNia.wpf.IxneZo.Login;

public partial class CustomerSystemItem
    : ObservableValidatorBase
{
    [ObservableProperty]
    private Guid _customerSystemId;

    [ObservableProperty]
    private string _displayName;

    [ObservableProperty]
    private string _region;

    [ObservableProperty]
    private CognitoEnvironment _environment;

    [ObservableProperty]
    private bool _isSelected;

    public CustomerSystemItem(
        string displayName,
        Guid id,
        bool isSelected,
        string region,
        CognitoEnvironment environment)
    {
        // Writing the backing fields directly sets the starting values without raising any
        // property-changed notifications.
        _customerSystemId = id;
        _displayName = displayName;
        _region = region;
        _environment = environment;
        _isSelected = isSelected;
    }
    public Guid AutomationId => CustomerSystemId;
}
