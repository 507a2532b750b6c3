/*
 * Drives the customer-system setup front page. It fills the page's caption texts, tracks whether
 * any premises exist and whether the user's rights gate the premises actions, and opens the setup
 * dialogs. InitializeAsync sets the captions and then calls LoadRolesAndPremisesAsync, whose
 * result sets AreThereAnyPremises and, through its change hook, the two flags derived from it.
 * Each command resolves a dialog view model from the service provider, sets its operation kind
 * where the dialog takes one, and shows the dialog over the active window. The device-programming
 * command and the three premises commands also re-run the load whenever their dialog view model
 * raises a property change.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.Application.Handlers;
using dalbeNia.Domain.Aggregates.RootAggregate;
using dalbeNia.Parameters.Configuration;
using dalbeNia.Parameters.Data;
using dalbeNia.Parameters.Events;
using dalbeNia.Presentation.Common.Models;
using dalbeNia.Presentation.Interfaces.Providers;
using dalbeNia.Presentation.Interfaces.Services;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Common.Dialogs;
using dalbeNia.wpf.Common.Interfaces;
using dalbeNia.wpf.Common.Permissions;
using dalbeNia.wpf.IxneZo.PrivatePremises;
using dalbeNia.wpf.IxneZo.ProgramDevice;
using dalbeNia.wpf.IxneZo.RolesAndUsers;
using dalbeNia.wpf.NotifyMessage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace dalbeNia.wpf.IxneZo.FrontPage;

public partial class FrontPageCustomerSystemSetupViewModel : LocalizableObservableValidator
{
    /// <summary>
    /// Read only by LoadRolesAndPremisesAsync, which uses just the count of the returned
    /// collection.
    /// </summary>
    private readonly IPendingProgrammingKeyCollectionPresentationService _pendingProgrammingKeyCollectionProvider;
    private readonly IPermissionProvider _authorizationProvider;
    private readonly IServiceProvider _serviceProvider;
    private readonly ICustomWindowsService _customWindowsService;
    private readonly ICustomerSystemService _customerSystemService;
    private readonly INotifyMessageService _notifyMessageService;
    private readonly IConfiguration _configuration;
    private readonly ILogger<FrontPageCustomerSystemSetupViewModel> _logger;
    /// <summary>
    /// Set on every load: true when the pending programming key collection has at least one entry.
    /// </summary>
    private bool _isThereAPendingProgrammingKeyCollection;

    /// <summary>
    /// Caption properties use the field keyword; SetProperty raises PropertyChanged only when the
    /// new value differs from the stored one, so assigning the same caption again notifies nothing.
    /// </summary>
    public string? ProgramDevicesText
    {
        get;
        set => SetProperty(ref field, value);
    }

    public string? ManageUserRolesText
    {
        get;
        set => SetProperty(ref field, value);
    }

    public string? ManagePrivatePremisesText
    {
        get;
        set => SetProperty(ref field, value);
    }

    public string? AssignUserRolesText
    {
        get;
        set => SetProperty(ref field, value);
    }

    public string? ManagePremisesPropertiesButtonText
    {
        get;
        set => SetProperty(ref field, value);
    }

    public string? SetupReadyButtonText
    {
        get;
        set => SetProperty(ref field, value);
    }

    public string? SetupReadyText
    {
        get;
        set => SetProperty(ref field, value);
    }

    /// <summary>
    /// Written in this file only by OnAreThereAnyPremisesChanged.
    /// </summary>
    [ObservableProperty]
    private bool _areThereAnyPremisesEnabled;
    
    /// <summary>
    /// Besides its own notification, each change here also raises a PropertyChanged for
    /// AreThereAnyPremisesEnabled.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AreThereAnyPremisesEnabled))]
    private bool _areThereAnyPremises;
    
    /// <summary>
    /// True only when premises exist and the user holds the "ManageProgrammingKeys" right.
    /// </summary>
    [ObservableProperty]
    private bool _isThereAnyPremisesAndHasUserManagePremisesRight;

    /// <summary>
    /// Generated hook that runs after AreThereAnyPremises takes a new value; assigning the value it
    /// already holds does not call it, so both derived flags are refreshed only on a real change.
    /// </summary>
    partial void OnAreThereAnyPremisesChanged(bool value)
    {
        IsThereAnyPremisesAndHasUserManagePremisesRight = value && _authorizationProvider.HasRight("ManageProgrammingKeys");
        // With HasUserManagePremisesRight true, the result follows value (true gives true, false
        // gives false); with it false, the result is true whatever value is, so only users holding
        // that right see the premises controls gated.
        AreThereAnyPremisesEnabled = HasUserManagePremisesRight &&  value || !HasUserManagePremisesRight;
    }
    
     /// <summary>
     /// The constructor only stores dependencies; the captions and flags stay unset until
     /// InitializeAsync runs.
     /// </summary>
     public FrontPageCustomerSystemSetupViewModel(
        IPendingProgrammingKeyCollectionPresentationService pendingProgrammingKeyCollectionProvider,
        IPermissionProvider authorizationProvider,
        IServiceProvider serviceProvider,
        ICustomWindowsService customWindowsService,
        ICustomerSystemService customerSystemService,
        INotifyMessageService notifyMessageService,
        IConfiguration configuration, 
        ILogger<FrontPageCustomerSystemSetupViewModel> logger)
    {
        _pendingProgrammingKeyCollectionProvider = pendingProgrammingKeyCollectionProvider;    
        _authorizationProvider = authorizationProvider;
        _serviceProvider = serviceProvider;
        _customWindowsService = customWindowsService;
        _customerSystemService = customerSystemService;
        _notifyMessageService = notifyMessageService;
        _configuration = configuration;
        _logger = logger;
     }
    
    public async ValueTask InitializeAsync(CancellationToken cancellationToken)
    {
        await base.InitializeAsync(cancellationToken);

        // Captions come partly from the Resources class and partly from _localizer lookups by key.
        ProgramDevicesText = Resources.ProgramDevicesText;
        ManageUserRolesText = Resources.AssignManageRoles;
        ManagePrivatePremisesText = _localizer["ManagePrivatePremisesText"];
        AssignUserRolesText = Resources.AssignUserRoles;
        ManagePremisesPropertiesButtonText = _localizer["ManagePremisesPropertiesButtonText"];
        SetupReadyButtonText = _localizer["SetupReadyButtonText"];
        SetupReadyText = _localizer["SetupReadyText"];

        // The load runs after every caption is set, so the texts are in place even if the load
        // throws.
        await LoadRolesAndPremisesAsync(cancellationToken);
    }
    
    private async Task LoadRolesAndPremisesAsync(CancellationToken cancellationToken)
    {
        // Resetting to false before the await means the page treats premises as absent while the
        // query runs and if it throws. When the flag was true, this reset and a true result each
        // fire the change hook, so the derived flags pass through their false state before
        // settling.
        AreThereAnyPremises = false;
        
       
        (AreThereAnyPremises, _) = await _customerSystemService.AreThereAnyPremisesAsync(cancellationToken);
       
        // Only the item count is kept; an empty collection makes the pending flag false.
        var pendingProgrammingKeyCollection = await _pendingProgrammingKeyCollectionProvider.RetrievePendingProgrammingKeyDevicesCollectionAsync(cancellationToken);
        _isThereAPendingProgrammingKeyCollection = pendingProgrammingKeyCollection.Count != 0;
    }

    [RelayCommand]
    [SuppressMessage("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "MVVMTK0045:Using \'[RelayCommand]\' for async methods generates AOT-incompatible code - use \'[AsyncRelayCommand]\' instead")]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void ProgramDevices()
    {
        // GetRequiredService throws when the view model type is not registered.
        var viewModel = _serviceProvider.GetRequiredService<FrontPageProgrammingKeyDevicesViewModel>();
        viewModel.OperationStatus = ProgrammingKeyDevicesOperationKind.Program;
        // Any property change on the dialog view model starts a full reload. The reload is not
        // awaited and uses no cancellation, so several changes in quick succession start several
        // loads.
        viewModel.PropertyChanged += (_, _) => 
        { 
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
        // The dialog result is requested as bool here and as bool? in the other commands; none of
        // the commands read it.
        _customWindowsService.ShowDialog<FrontPageProgrammingKeyDevicesWindow, bool>(viewModel, GetActiveWindow());
    }

    [RelayCommand]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void PremisesCreate()
    {
        var viewModel = _serviceProvider.GetRequiredService<FrontPagePrivatePremisesViewModel>();
        
        // Create and PremisesLink differ only in this operation kind; both open the same window
        // type.
        viewModel.OperationStatus = ManagePremisesOperationKind.Create;
        viewModel.PropertyChanged += (_, _) =>
        {
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
        _ = _customWindowsService.ShowDialog<FrontPagePrivatePremisesWindow, bool?>(viewModel, GetActiveWindow());
    }

    [RelayCommand]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void PremisesLink()
    {        
        var viewModel = _serviceProvider.GetRequiredService<FrontPagePrivatePremisesViewModel>();

        viewModel.OperationStatus = ManagePremisesOperationKind.Link;
        viewModel.PropertyChanged += (_, _) =>
        {
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
        // Same dialog and reload wiring as PremisesCreate, in Link mode.
        _ = _customWindowsService.ShowDialog<FrontPagePrivatePremisesWindow, bool?>(viewModel, GetActiveWindow());
    }

    [RelayCommand]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void PremisesManage()
    {
        // No operation kind is set; this view model opens with whatever state the container gives
        // it.
        var frontPageAllPrivatePremisesViewModel = _serviceProvider.GetRequiredService<FrontPageAllPrivatePremisesViewModel>();
        frontPageAllPrivatePremisesViewModel.PropertyChanged += (_, _) =>
        {
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
        _ = _customWindowsService.ShowDialog<FrontPageAllPrivatePremisesWindow, bool?>(frontPageAllPrivatePremisesViewModel, GetActiveWindow());
    }

    [RelayCommand]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void AdminRolesManage()
    {
        // Opens the roles dialog in Manage mode.
        var viewModel = _serviceProvider.GetRequiredService<FrontPageAllRolesViewModel>();
        viewModel.OperationStatus = ManageRolesOperationKind.Manage;
        _ = _customWindowsService.ShowDialog<FrontPageAllRolesWindow, bool?>(viewModel, GetActiveWindow());
        
        viewModel.PropertyChanged -= (_, _) =>
        {
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
    }

    [RelayCommand]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void AssignAdminRolesLink()
    {
        var viewModel = _serviceProvider.GetRequiredService<AssignAdministratorsViewModel>();
        // The same view model and window serve AssignUserRolesLink, which opens them with the
        // UserRoles kind instead of AdminRoles.
        viewModel.OperationStatus = AssignAdministratorsOperationKind.AdminRoles;
        _ = _customWindowsService.ShowDialog<AssignAdministratorsWindow, bool?>(viewModel, GetActiveWindow());
        
        viewModel.PropertyChanged -= (_, _) =>
        {
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
    }

    [RelayCommand]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void ManageAdminRolesLink()
    {        
        // No operation kind is set before showing this dialog.
        var manageAdministratorsViewModel = _serviceProvider.GetRequiredService<ManageAdministratorsViewModel>();
        
        _ = _customWindowsService.ShowDialog<ManageAdministratorsWindow, bool?>(manageAdministratorsViewModel, GetActiveWindow());
        
        manageAdministratorsViewModel.PropertyChanged -= (_, _) =>
        {
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
    }

    [RelayCommand]
    [ExcludeFromCodeCoverage(Justification = "Testing not allowed by this method.")]
    private void AssignUserRolesLink()
    {        
        var viewModel = _serviceProvider.GetRequiredService<AssignAdministratorsViewModel>();
        // UserRoles kind on the view model that AssignAdminRolesLink opens with AdminRoles.
        viewModel.OperationStatus = AssignAdministratorsOperationKind.UserRoles;
        _ = _customWindowsService.ShowDialog<AssignAdministratorsWindow, bool?>(viewModel, GetActiveWindow());
        
        viewModel.PropertyChanged -= (_, _) =>
        {
            _ = LoadRolesAndPremisesAsync(CancellationToken.None);
        };
    }
}
