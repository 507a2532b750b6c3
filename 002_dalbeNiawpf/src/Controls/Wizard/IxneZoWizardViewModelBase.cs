/*
 * Wizard page view model that listens to whichever route is selected and turns its events into
 * page outcomes. A finished route raises WizardFinished, a cancel or close request closes the host
 * through Closeable, and a restart request disposes the route and clears the selection. It also
 * opens a page-specific or general user guide.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.Controls.Wizard;

/// <summary>
/// Base ViewModel for wizard pages that can trigger opening wizard-based routes
/// </summary>
public partial class IxneZoWizardViewModelBase : ObservableValidatorBase
{
    private IxneZoRouteViewModelBase? _selectedRoute;

    /// <summary>
    /// Fires when this IxneZoWizard Edit-/DetailPage is finished with editing
    /// </summary>
    public event EventHandler? WizardFinished;

    public ICloseable? Closeable { get; set; }

    public IxneZoRouteViewModelBase? SelectedRoute
    {
        get => _selectedRoute;
        // Detaches all four handlers from the old route before attaching them to the new one, so a
        // replaced route can no longer close or finish this page; assigning null only detaches.
        set
        {
            if (_selectedRoute != null)
            {
                _selectedRoute.RouteFinished -= RouteFinished;
                _selectedRoute.RouteCancelled -= RouteCancelled;
                _selectedRoute.WizardCloseRequested -= WizardCloseRequested;
                _selectedRoute.RouteStartFromBeginning -= SelectedRouteOnRouteStartFromBeginning;
            }
            _selectedRoute = value;
            if (_selectedRoute != null)
            {
                _selectedRoute.RouteFinished += RouteFinished;
                _selectedRoute.RouteCancelled += RouteCancelled;
                _selectedRoute.WizardCloseRequested += WizardCloseRequested;
                _selectedRoute.RouteStartFromBeginning += SelectedRouteOnRouteStartFromBeginning;
            }
            OnPropertyChanged();
        }
    }

    public string? UserGuide { get; set; }

    /// <summary>
    /// Command to start the default route for this page
    /// </summary>
    public RelayCommand? StartDefaultRouteCommand { get; set; }

    /// <summary>
    /// Opens the user guide for this page
    /// </summary>
    [RelayCommand]
    private void OpenUserGuide()
    {
        // Falls back to the general guide when no page-specific guide has been set.
        if (UserGuide != null)
        {
            WebHelper.OpenUrl(UserGuide);
        }
        else
        {
            WebHelper.OpenUserGuide();
        }
    }

    private void WizardCloseRequested(object? sender, EventArgs e)
    {
        // Closeable has to be assigned before a route raises this event, since it is dereferenced
        // here without a null check.
        Closeable!.Close(true);
    }

    private void SelectedRouteOnRouteStartFromBeginning(object? sender, EventArgs e)
    {
        SelectedRoute?.Dispose();
        // Going through the setter rather than the field also unsubscribes this page from the
        // disposed route.
        SelectedRoute = null;
    }

    private void RouteCancelled(object? sender, EventArgs e)
    {
        Closeable?.Close(true);
    }

    private void RouteFinished(object? sender, EventArgs e)
    {
        WizardFinished?.Invoke(this, e);
    }
}
