/*
 * Hosts the login view and wires it to its view model, which comes from the locator and is held as
 * DataContext. The view model's LoginFinished event is re-raised as LoginSuccessfullyFinished, and
 * closing the window is reported as ApplicationExitRequested. Only the public constructor does
 * this wiring, and Dispose removes the handler it adds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Autofac;

namespace dalbeNia.wpf.IxneZo.Login;

public partial class IxneZoLoginWindow : Window, IDisposable
{
    public IxneZoLoginWindow(IViewModelLocator viewModelLocator)
        : this()
    {
        DataContext = viewModelLocator.Resolve<IxneZoLoginViewModel>(this);
        // Removing before adding keeps the handler attached once, even if the resolved view model
        // is already subscribed.
        LoginViewModel.LoginFinished -= ViewModel_LoginFinished;
        LoginViewModel.LoginFinished += ViewModel_LoginFinished;

        dalbeNia.wpf.Common.WinApiHelper.SetWindowTitleBarColor(this, "SurfaceContainerHighestColor");
    }


    internal IxneZoLoginWindow() =>
        InitializeComponent();

    public event EventHandler? ApplicationExitRequested;
    public event EventHandler? LoginSuccessfullyFinished;

    private IxneZoLoginViewModel? LoginViewModel =>
        DataContext as IxneZoLoginViewModel;

    /// <summary>
    /// Does nothing if DataContext is not a IxneZoLoginViewModel.
    /// </summary>
    public void Dispose()
    {
        if (LoginViewModel == null)
            return;

        LoginViewModel.LoginFinished -= ViewModel_LoginFinished;
    }

    private void ViewModel_LoginFinished(object? sender, EventArgs e) =>
        LoginSuccessfullyFinished?.Invoke(this, EventArgs.Empty);

    private void Window_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // IsClosing is set before ApplicationExitRequested is raised, so subscribers already see
        // the closing state.
        if (LoginViewModel != null)
            LoginViewModel.IsClosing = true;

        ApplicationExitRequested?.Invoke(this, e);
    }

    /// <summary>
    /// At load, content taller than the viewport forces the scrollbar visible; otherwise Auto
    /// decides.
    /// </summary>
    private void IxneZoLoginWindow_OnLoaded(object sender, RoutedEventArgs e) =>
        ScrollViewer.VerticalScrollBarVisibility = ScrollViewer.ExtentHeight > ScrollViewer.ViewportHeight ? ScrollBarVisibility.Visible : ScrollBarVisibility.Auto;

    private void LanguageButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (sender is not Button button)
            return;

        if (button.ContextMenu == null)
            return;

        button.ContextMenu.PlacementTarget = button;
        button.ContextMenu.IsOpen = true;

        // Marking the click handled stops it from routing further.
        e.Handled = true;
    }
}
