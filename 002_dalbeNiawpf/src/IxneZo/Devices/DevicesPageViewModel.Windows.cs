/*
 * Runs three device-page actions: a double-click on an online device row opens its properties
 * window for that one id, the program-locks wizard is set up and shown modally, and the
 * read-audit-trail dialog opens.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Devices.Program;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Domain.Common;
using NetworkModuleQueryParameters = JaldaTra.Domain.NetworkModules.Get.NetworkModuleQueryParameters;
using LockQueryParameters = JaldaTra.Domain.Locks.Get.LockQueryParameters;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Application.Locks;
using JaldaTra.Domain.Locks;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    // Private methods
    private async Task DevicesPage_MouseDoubleClick(object sender, MouseButtonEventArgs args)
    {
        // Acts only when the event came from the generic grid and its selected item is an online
        // device; a null args or any other selection does nothing.
        if (args?.Source is GenericDataGrid table &&
            table.GenericMaterialDesignDataGrid.SelectedItem is OnlineDeviceGridItem deviceInGrid)
        {
            await OpenOnlineDevicePropertiesWindow([deviceInGrid.Id]);
        }
    }

    private async Task OpenProgramWindow()
    {
        var parentWindow = _windowLocator.ResolveWindow<ProgramLocksWizard>();

        var programLocksWizardViewModel = _viewModelLocator.Resolve<ProgramLocksWizardViewModel>();

        // Removing before adding keeps a single subscription if the locator returns the same view
        // model each call.
        programLocksWizardViewModel.WizardFinished -= DeviceWizardFinished;
        programLocksWizardViewModel.WizardFinished += DeviceWizardFinished;

        // The wizard is initialized before it becomes the data context, so the window binds to
        // loaded state.
        await programLocksWizardViewModel.Initialize();
        parentWindow.DataContext = programLocksWizardViewModel;
        parentWindow.ShowDialog();
    }

    private async Task OpenReadAuditTrailWindow()
    {
        var result = await GenericDialogHandler.ShowReadAuditTrailDialog(_viewModelLocator);
    }
}
