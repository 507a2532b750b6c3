/*
 * When this control unloads, it tells listeners through the weak reference messenger whether the
 * wizard was abandoned. A cancel message goes out unless the route's current page is its done page
 * and that page reports finished. Leaving from the done page also calls WizardClosed on the route.
 */
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard.Messages;

namespace dalbeNia.wpf.Controls.Wizard
{
    public partial class IxneZoWizardRouteWorkerControl : UserControl
    {
        public IxneZoWizardRouteWorkerControl()
        {
            InitializeComponent();
        }

        private void IxneZoWizardRouteWorkerControl_OnUnloaded(object sender, RoutedEventArgs e)
        {
            // If the DataContext is not a route view model, no message is sent.
            if (DataContext is not IxneZoRouteViewModelBase content) return;

            // WizardClosed runs only on the done page, and an unfinished done page still counts as
            // a cancel.
            if (content.CurrentPage is IxneZoDonePageViewModel donePage)
            {
                content.WizardClosed();
                if (!donePage.IsFinished)
                {
                    WeakReferenceMessenger.Default.Send(new WizardCanceledMessage());
                }
            }

            if (content.CurrentPage is IxneZoDonePageViewModel) return;

            WeakReferenceMessenger.Default.Send(new WizardCanceledMessage());
        }
    }
}
