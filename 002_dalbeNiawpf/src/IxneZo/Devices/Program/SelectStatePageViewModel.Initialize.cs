/*
 * Page initialization refreshes this view model's state, then runs the base wizard-page setup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Messages;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public partial class SelectStatePageViewModel : IxneZoWizardPageBase
{
    public override async Task Initialize()
    {
        // Refresh is synchronous, so it finishes before base Initialize starts.
        Refresh();
        await base.Initialize();
    }

}
