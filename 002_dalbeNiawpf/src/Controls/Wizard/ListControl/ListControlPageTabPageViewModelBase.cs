/*
 * Base view model for a wizard list-control tab page that keeps its error icon in step with
 * validation, because every validatable property change reruns full validation through
 * UpdateErrorIconState.
 */
using System.ComponentModel;

using CommunityToolkit.Mvvm.ComponentModel;

using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.Controls.Wizard.ListControl;

public abstract partial class ListControlPageTabPageViewModelBase : ObservableValidatorBase
{
    [ObservableProperty] private string _header = string.Empty;
    [ObservableProperty] private bool _showErrorIcon = true;
    [ObservableProperty] private bool _showWarningIcon;
    [ObservableProperty] private bool _isSelected;
    [ObservableProperty] private string _automationId = string.Empty;

    protected ListControlPageTabPageViewModelBase()
    {
        ValidatablePropertyChanged += OnValidatablePropertyChanged;
    }

    public void UpdateErrorIconState()
    {
        // The icon shows only when validation fails and the tab is not selected, so a selected tab
        // always hides it.
        ShowErrorIcon = !ValidateAll(false, false) && !IsSelected;
        OnPropertyChanged(nameof(ShowErrorIcon));
    }

    private void OnValidatablePropertyChanged(object? sender, PropertyChangedEventArgs? e)
    {
        UpdateErrorIconState();
    }
}
