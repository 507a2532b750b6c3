/*
 * Lets the current wizard route's view model veto a window close. Each close is cancelled first,
 * then CanWindowClose is awaited, and on approval the handler unhooks itself and closes the window
 * again through the dispatcher.
 */
using dalbeNia.wpf.Controls.Wizard;
using Microsoft.Xaml.Behaviors;
using System.ComponentModel;
using System.Windows;

namespace dalbeNia.wpf.Controls.Behaviors
{
    public class WindowClosingBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Closing += OnWindowClosing;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Closing -= OnWindowClosing;
        }

        private async void OnWindowClosing(object sender, CancelEventArgs e)
        {
            if (AssociatedObject.DataContext is IxneZoWizardViewModelBase model && model.SelectedRoute is IxneZoRouteViewModelBase viewmodel && !viewmodel.IsWizardCancelInProgress)
            {
                // Must be set before the await, because the Closing event finishes as soon as the
                // handler yields.
                e.Cancel = true;
                if (await viewmodel.CanWindowClose())
                {
                    // Unhooking first keeps the second Close from being intercepted again.
                    AssociatedObject.Closing -= OnWindowClosing;
                    AssociatedObject.Dispatcher.BeginInvoke(ForceWindowToClose);
                }
            }
        }

        private void ForceWindowToClose()
        {
            AssociatedObject.Close();
        }
    }
}
