/*
 * Main-window view model that coordinates the top bar, a button for showing the top bar again, and
 * a progress bar. The constructor subscribes to the top bar's hide event and registers for busy
 * messages on the messenger. Dispose removes that message registration. Initialize is meant to run
 * after construction: it resets the programming status, copies the session's customer system name
 * into the top bar, and then loads the current user into the user popup.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using System.Threading.Tasks;
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.TopBar;
using JaldaTra.Application.Programming;
using JaldaTra.Application.Users;

namespace dalbeNia.wpf.IxneZo;

public partial class JaldaTraViewModel : LocalizableObservableValidator, IDisposable
{
    private readonly IUserRepository _userQueries;
    private readonly ISessionInformation _sessionInformation;
    private readonly IProgrammingKeyProgrammingManager _programmingKeyProgrammingManager;
    private readonly IMessenger _messenger;
    
    [ObservableProperty]
    private TopBarViewModel _topBarViewModel;
    
    [ObservableProperty]
    private bool _isShowTopBarButtonVisible;
    
    [ObservableProperty]
    private string _showTopBarButtonToolTip = TopBarStrings.ShowTopBar;
    
    [ObservableProperty]
    private bool _isProgressBarVisible;

    public JaldaTraViewModel(TopBarViewModel topBarViewModel, IUserRepository userQueries, ISessionInformation sessionInformation, IProgrammingKeyProgrammingManager programmingKeyProgrammingManager, IMessenger messenger, ILocalizationService localizationService) : base(messenger, localizationService)
    {
        _userQueries = userQueries;
        _sessionInformation = sessionInformation;
        _programmingKeyProgrammingManager = programmingKeyProgrammingManager;
        _messenger = messenger;
        TopBarViewModel = topBarViewModel;
        TopBarViewModel.TopBarHid += TopBarViewModelOnTopBarHid;

        // The registration is keyed to this instance, so busy messages keep reaching it until
        // Dispose unregisters it.
        _messenger.Register<IsBusyMessage>(this, OnIsBusyMessage);
    }

    /// <summary>
    /// Runs when the language changes, so the tooltip picks up the string for the new culture.
    /// </summary>
    public override void UpdateLocalization()
    {
        ShowTopBarButtonToolTip = TopBarStrings.ShowTopBar;
    }

    public async Task Initialize()
    {
        _programmingKeyProgrammingManager.ResetProgrammingStatus();
        TopBarViewModel.CustomerSystemSelectorViewModel.CustomerSystemName = _sessionInformation.GetCustomerSystemName();
        
        var userPopupViewModel = TopBarViewModel.UserPopupViewModel;
        // The popup is initialized only after this await completes, so it receives whatever user
        // the repository returns.
        var user = await _userQueries.GetCurrentUser();
        userPopupViewModel.Initialize(user);
    }

    public override void Dispose()
    {
        _messenger.Unregister<IsBusyMessage>(this);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// When the top bar is hidden, the button for showing it again becomes visible.
    /// </summary>
    private void TopBarViewModelOnTopBarHid(object? sender, EventArgs e)
    {
        IsShowTopBarButtonVisible = true;
    }

    /// <summary>
    /// The toolkit generates a ShowTopBarCommand from this method. It reverses the hide handler:
    /// the bar becomes visible and the button is hidden.
    /// </summary>
    [RelayCommand]
    private void ShowTopBar()
    {
        TopBarViewModel.IsTopBarVisible = true;
        IsShowTopBarButtonVisible = false;
    }

    private void OnIsBusyMessage(object recipient, IsBusyMessage message)
    {
        // Each message overwrites the flag, so true shows the progress bar and the most recent
        // message decides.
        IsProgressBarVisible = message.Value;
    }
}
