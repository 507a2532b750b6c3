using System.Windows;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// The window that's hosting the add-user wizard.
/// </summary>
public partial class AddUserWizard : ICloseable
{
	public AddUserWizard()
	{
		InitializeComponent();
	}

	public void Close(bool result)
	{
		DialogResult = result;
		Close();
	}

	// If the user hard closes this window, abort the running route and dispose the view model if it's disposable.
	private async void WizardRoot_Closed(object? sender, EventArgs e)
	{
		// Abort is awaited before Dispose, so disposal waits for the route to stop. This step is
		// skipped when no route was started.
		if (DataContext is AddUserWizardViewModel { SelectedRoute: not null } viewModel)
		{
			await viewModel.SelectedRoute.AbortRouteExecution();
		}

		if (DataContext is IDisposable disposable)
			disposable.Dispose();
	}

	private void WizardRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (e.NewValue is AddUserWizardViewModel viewModel)
		{
			// Lets the view model close this window with a dialog result.
			viewModel.Closeable = this;
		}
	}

	private void AddUserWizard_OnLoaded(object sender, RoutedEventArgs e)
	{
		//Try to change the title bar color to be the same as the window.
		WinApiHelper.SetWindowTitleBarColor(this, "SurfaceBrush");
	}
}
