/*
 * Drives the premises tab: it loads premises and premise types, feeds them to a node viewer, and
 * builds an overflow button bar whose buttons depend on what exists and on the user's rights.
 * Refresh is the main path: it queries data, recomputes the state flags, and then rebuilds the
 * button bar, since each button reads those flags only when it is created. Each of the three
 * commands opens a modal wizard, and that wizard's finish event calls Refresh again.
 * UpdateLocalization re-reads the strings and patches the existing buttons by name, so those names
 * must stay in step with the ones used when the bar is built.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Premises.Manage;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using dalbeNia.wpf.IxneZo.Premises.PrivatePremises;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class PremisesPageViewModel : ManagerViewPageViewModelBase
{
    private readonly IPremiseQueries _premiseQueries;
    private readonly IPermissionChecker _authorizationProvider;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IWindowLocator _windowLocator;
    
    [ObservableProperty]
    private bool _isPremisesCreated;
    [ObservableProperty]
    private bool _areThereAnyPremises;
    [ObservableProperty]
    private bool _currentUserHaveAccessRightsToPrivatePremises;

    [ObservableProperty] private NodeViewerViewModel _nodeViewerViewModel = new();
    [ObservableProperty] private ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems = null!;
    [ObservableProperty] private string _premisesHeaderText = SharedStrings.Premises;
    [ObservableProperty] private string _createPremisesButtonText = PremiseStrings.CreatePremisesWizardsFirstPage_StartButton;
    [ObservableProperty] private string _editPremisesButtonText = PremiseStrings.Manage_premises;
    [ObservableProperty] private string _editPrivatePremisesButtonText = PremiseStrings.ManagePrivatePremises;
    [ObservableProperty] private string _tagPrivatePremisesButtonText = PremiseStrings.TagPrivateAttributes;
    [ObservableProperty] private string _editAttributesButtonText = PremiseStrings.EditAttributes;
    
    /// <summary>
    /// Holds the last list loaded by Refresh, so UpdateLocalization can rebuild the node viewer
    /// without a new query. Despite the null! initializer it is really null until the first
    /// Refresh, which is why UpdateLocalization checks it.
    /// </summary>
    private List<PremiseSnapshot> _premises = null!;
    
    /// <summary>
    /// This is a computed property without its own change notification, so any code that changes
    /// either flag must raise PropertyChanged for it by hand, as Refresh does.
    /// </summary>
    public bool ShowPrivatePremises 
        => IsPremisesCreated && CurrentUserHaveAccessRightsToPrivatePremises;


    public PremisesPageViewModel(IPremiseQueries premiseQueries, IMessenger messenger, IPermissionChecker authorizationProvider, 
        IViewModelLocator viewModelLocator, IWindowLocator windowLocator, ILocalizationService localizationService) 
        : base(messenger, localizationService, Constants.PremisesTabId)
    {
        _premiseQueries = premiseQueries;
        _authorizationProvider = authorizationProvider;
        _viewModelLocator = viewModelLocator;
        _windowLocator = windowLocator;
        // In the constructor all flags are still false, so the first bar shows only the create
        // button, and the private-premises button stays hidden until Refresh runs.
        CurrentUserHaveAccessRightsToPrivatePremises = false;
        UpdateOverflowButtonBarItems();
    }
    
    public override async Task Refresh()
    {
        _premises = await _premiseQueries.GetPremisesPageAsync(new PaginationQueryParameters { Sort = "name" });
        var premiseTypes = await _premiseQueries.GetPremiseTypesAsync();
        // Premises count as created once either premises or premise types exist. For example, 0
        // premises and 2 types gives true here but false for AreThereAnyPremises, so the edit
        // button is shown and the private-premises button is disabled.
        IsPremisesCreated = _premises.Count != 0 || premiseTypes.Count != 0;
        AreThereAnyPremises = _premises.Count != 0;

        NodeViewerViewModel.InitializeAsync(_premises.ToNodeViewModelList(), _premises.ToNodeLinkList());

        // Private premises need both rights together; holding only one of them hides the
        // private-premises button.
        CurrentUserHaveAccessRightsToPrivatePremises = _authorizationProvider.HasRight("ManageRoles")
                                                       &&
                                                       _authorizationProvider.HasRight("ManagePremises");

        // Must follow both flag updates so the view reads the combined value only after both are
        // set.
        OnPropertyChanged(nameof(ShowPrivatePremises));
        
        // Must run last, because the visibility and enabled values are copied from the flags into
        // new items when the bar is built and do not follow later changes.
        UpdateOverflowButtonBarItems();
    }

    public override void UpdateLocalization()
    {
        PremisesHeaderText = SharedStrings.Premises;
        CreatePremisesButtonText = PremiseStrings.CreatePremisesWizardsFirstPage_StartButton;
        EditPremisesButtonText = PremiseStrings.Manage_premises;
        EditPrivatePremisesButtonText = PremiseStrings.ManagePrivatePremises;
        TagPrivatePremisesButtonText = PremiseStrings.TagPrivateAttributes;
        EditAttributesButtonText = PremiseStrings.EditAttributes;
        
        // The item names looked up here must match those set in UpdateOverflowButtonBarItems, or
        // the content of that button keeps its old language. The null-conditional guards against
        // the bar not existing yet.
        var createPremisesButton = OverflowButtonBarItems?.FirstOrDefault(x => x.Name == "CreatePremisesButton");    
        if (createPremisesButton != null)
            createPremisesButton.Content = CreatePremisesButtonText;
        
        var editPremisesButton = OverflowButtonBarItems?.FirstOrDefault(x => x.Name == "EditPremisesButton");
        if (editPremisesButton != null)
            editPremisesButton.Content = EditPremisesButtonText;
        
        var editPrivatePremisesButton = OverflowButtonBarItems?.FirstOrDefault(x => x.Name == "EditPrivatePremisesButton");
        if (editPrivatePremisesButton != null)
            editPrivatePremisesButton.Content = EditPrivatePremisesButtonText;

        var tagPrivatePremisesButton = OverflowButtonBarItems?.FirstOrDefault(x => x.Name == "TagPrivatePremisesButton");
        if (tagPrivatePremisesButton != null)
            tagPrivatePremisesButton.Content = TagPrivatePremisesButtonText;
        
        var editAttributesButton = OverflowButtonBarItems?.FirstOrDefault(x => x.Name == "EditAttributesButton");
        if (editAttributesButton != null)
            editAttributesButton.Content = EditAttributesButtonText;

        // Rebuilds the node viewer from the cached list rather than querying again, and is skipped
        // before the first Refresh.
        if (_premises != null)
        {
            NodeViewerViewModel.InitializeAsync(_premises.ToNodeViewModelList(), _premises.ToNodeLinkList());
        }

        base.UpdateLocalization();
    }

    /// <summary>
    /// Replaces the whole collection rather than editing items, so the view rebinds to a fresh set
    /// with the current flags. The tag and attributes items have no command and are always hidden.
    /// </summary>
    private void UpdateOverflowButtonBarItems()
    {
        OverflowButtonBarItems = new ObservableCollection<OverflowButtonBarItemViewModel>
        {
            new()
            {
                Name = "CreatePremisesButton",
                Content = CreatePremisesButtonText,
                Command = CreatePremisesCommand,
                IsVisible = !IsPremisesCreated,
            },
            new()
            {
                Name = "EditPremisesButton",
                Content = EditPremisesButtonText,
                Command = EditPremisesCommand,
                IsVisible = IsPremisesCreated,
            },
            new()
            {
                Name = "EditPrivatePremisesButton",
                Content = EditPrivatePremisesButtonText,
                Command = EditPrivatePremisesCommand,
                IsVisible = ShowPrivatePremises,
                IsEnabled = AreThereAnyPremises,
            },
            new()
            {
                Name = "TagPrivatePremisesButton",
                Content = TagPrivatePremisesButtonText,
                IsVisible = false,
            },
            new()
            {
                Name = "EditAttributesButton",
                Content = EditAttributesButtonText,
                IsVisible = false,
            }
        };
    }

    [RelayCommand]
    private void CreatePremises()
    {
        var wizard = _windowLocator.ResolveWindow<CreatePremisesWizard>();

        var wizardViewModel = _viewModelLocator.Resolve<IxneZoWizardViewModelBase<CreatePremisesRoute>>();
        wizardViewModel.UserGuide = UserInterfaceConstants.PremisesWizardUserGuide;
        // Removing the handler before adding it keeps one subscription if the locator hands back
        // an instance that was already wired up; otherwise a single finish would call Refresh more
        // than once.
        wizardViewModel.WizardFinished -= PremisesWizardFinished;
        wizardViewModel.WizardFinished += PremisesWizardFinished;
        wizard.DataContext = wizardViewModel;

        // Blocks until the dialog closes, so the wizard finishes inside this call.
        wizard.ShowDialog();
    }

    [RelayCommand]
    private void EditPremises()
    {
        // In non-production builds only, holding either Ctrl key turns the edit command into the
        // create wizard, even when premises already exist.
        if (!JaldaTra.Shared.VersionInfo.IsProductionBuild)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                CreatePremises();
                return;
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl))
            {
                CreatePremises();
                return;
            }
        }
        
        var wizard = _windowLocator.ResolveWindow<ManagePremisesWizard>();

        var wizardViewModel = _viewModelLocator.Resolve<IxneZoWizardViewModelBase<ManagePremisesRoute>>();
        wizardViewModel.UserGuide = UserInterfaceConstants.PremisesWizardUserGuide;
        wizardViewModel.WizardFinished -= PremisesWizardFinished;
        wizardViewModel.WizardFinished += PremisesWizardFinished;
        wizard.DataContext = wizardViewModel;

        wizard.ShowDialog();
    }

    [RelayCommand]
    private void EditPrivatePremises()
    {
        var wizard = _windowLocator.ResolveWindow<ManagePrivatePremisesWizard>();

        var wizardViewModel = _viewModelLocator.Resolve<IxneZoWizardViewModelBase<ManagePrivatePremisesRoute>>();
        // Uses the private-premises user guide, unlike the other two wizards, which share the
        // premises guide.
        wizardViewModel.UserGuide = UserInterfaceConstants.PrivatePremisesWizardUserGuide;
        wizardViewModel.WizardFinished -= PremisesWizardFinished;
        wizardViewModel.WizardFinished += PremisesWizardFinished;
        wizard.DataContext = wizardViewModel;

        wizard.ShowDialog();
    }

    private void PremisesWizardFinished(object? sender, EventArgs e)
    {
        // Re-queries everything after any of the three wizards finishes, so the flags, the node
        // viewer and the button bar reflect the changes the wizard made.
        Refresh();
    }
}
