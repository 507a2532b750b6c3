/*
 * View model for the programming keys wizard that also tracks whether the MiniLink programming key
 * driver is missing. The flag is checked once at construction and cleared when a
 * ProgrammingKeyDriversDetectedMessage arrives, after the driver is paired. A command opens the
 * driver installation page. The wizard window disposes this view model on close, which removes the
 * message registration.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;
using JaldaTra.Shared.Messages;
using System;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

public partial class ManageProgrammingKeysWizardViewModel : IxneZoWizardViewModelBase<ManageProgrammingKeysRoute>, IDisposable
{
    private readonly IMessenger _messenger;
    private readonly IDriverHelper _driverHelper;

    [ObservableProperty]
    private bool _isProgrammingKeyDriverMissing;

    public ManageProgrammingKeysWizardViewModel(
        IViewModelLocator viewModelLocator,
        IMessenger messenger,
        IDriverHelper driverHelper)
        : base(viewModelLocator)
    {
        _messenger = messenger;
        _driverHelper = driverHelper;
        IsProgrammingKeyDriverMissing = !_driverHelper.IsMiniLinkProgrammingKeyDriverInstalled();
        _messenger.Register<ProgrammingKeyDriversDetectedMessage>(
            this,
            (_, _) => OnProgrammingKeyDriversDetected());
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _messenger.Unregister<ProgrammingKeyDriversDetectedMessage>(this);
        }
    }

    private void OnProgrammingKeyDriversDetected()
    {
        // Pairing comes first, so the flag only clears after PairMiniLinkProgrammingKeyDriver
        // returns, and stays set if it throws.
        _driverHelper.PairMiniLinkProgrammingKeyDriver();
        IsProgrammingKeyDriverMissing = false;
    }

    [RelayCommand]
    private void ShowProgrammingKeyDriverInstructions()
    {
        WebHelper.OpenUrl(UserInterfaceConstants.ProgrammingKeyDriverInstallation);
    }
}
