/*
 * Shows one page of programming keys, sorted by label, in a grid, and lets the user open a key's
 * properties dialog or the manage wizard. Refresh clears the rows and fetches a page from the key
 * query. For a key with exactly one user it looks up that user's name in the user repository, then
 * adds each row on the UI dispatcher. UpdateLocalization rewrites the header, menu and button
 * texts and rebuilds the language-dependent row texts from values stored on each row, without
 * querying again. When the wizard finishes, the page refreshes, and the manage button is enabled
 * only when at least one premise exists.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;
using dalbeNia.wpf.IxneZo.ProgrammingKeys.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Users;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Presentation;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys;

public partial class ProgrammingKeysPageViewModel : ManagerViewPageViewModelBase
{
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IPremiseQueries _premiseQueries;
    private readonly IProgrammingKeyQuery _programmingKeyQueries;
    /// <summary>
    /// Used only to resolve the name of the single administrator of a one-user key.
    /// </summary>
    private readonly IUserRepository _userQueries;
    private readonly IWindowLocator _windowLocator;
    private readonly IDispatcherHelper _dispatcherHelper;

    [ObservableProperty]
    private string _programmingKeysHeader = ProgrammingKeysStrings.ProgrammingKeys;

    [ObservableProperty]
    private ObservableCollection<GridContextMenuItem> _gridActions;

    [ObservableProperty]
    private bool _overflowButtonBarIsEnabled = false;

    /// <summary>
    /// Holds a single manage entry, which UpdateLocalization finds again by its Name.
    /// </summary>
    private readonly ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems;

    /// <summary>
    /// Rows bound to the grid; Refresh and UpdateLocalization change them only through the
    /// dispatcher.
    /// </summary>
    private readonly ObservableCollection<VisibleProgrammingKeyInformation>
        _programmingKeys = new ObservableCollection<VisibleProgrammingKeyInformation>();

    public ProgrammingKeysPageViewModel(IPremiseQueries premiseQueries, IUserRepository userQueries,
        IProgrammingKeyQuery programmingKeyQueries, IMessenger messenger, ILocalizationService localizationService,
        IWindowLocator windowLocator, IViewModelLocator viewModelLocator, IDispatcherHelper dispatcherHelper)
        : base(messenger, localizationService, dalbeNia.wpf.IxneZo.Common.Constants.ProgrammingKeysTabId)
    {
        _premiseQueries = premiseQueries;
        _userQueries = userQueries;
        _programmingKeyQueries = programmingKeyQueries;
        _windowLocator = windowLocator;
        _viewModelLocator = viewModelLocator;
        _dispatcherHelper = dispatcherHelper;
        // Two routes lead to the properties dialog: a grid mouse event here and a row Guid from
        // the context menu. Both end in the Guid overload.
        OpenProgrammingKeyPropertiesCommand =
            new RelayCommand<MouseButtonEventArgs>(OpenProgrammingKeyPropertiesWindow);
        // UpdateLocalization retitles GridActions[0], so the properties entry must stay first.
        GridActions = new ObservableCollection<GridContextMenuItem>
        {
            new GridContextMenuItem
            {
                Title = ProgrammingKeysStrings.ProgrammingKeysPage_OpenProperties,
                Action = new RelayCommand<Guid>(OpenProgrammingKeyPropertiesWindow)
            }
        };
        _overflowButtonBarItems = new ObservableCollection<OverflowButtonBarItemViewModel>
        {
            new OverflowButtonBarItemViewModel()
            {
                // This Name is the lookup key in UpdateLocalization, so renaming it here silently
                // stops the button text from being relocalized.
                Name = "ManageProgrammingKeysButton",
                Content = ProgrammingKeysStrings.ManageProgrammingKeys,
                Command = ManageProgrammingKeysCommand
            }
        };
        // Registers RefreshLock with WPF so the bound collection can be changed under that lock
        // without binding errors.
        BindingOperations.EnableCollectionSynchronization(ProgrammingKeys, RefreshLock);
        NoGridDataAvailableText = SharedStrings.NoProgrammingKeysGridDataText;
    }

    public ICommand OpenProgrammingKeyPropertiesCommand { get; private set; }
    public ObservableCollection<VisibleProgrammingKeyInformation> ProgrammingKeys => _programmingKeys;

    public ObservableCollection<OverflowButtonBarItemViewModel> OverflowButtonBarItems => _overflowButtonBarItems;

    public override void UpdateLocalization()
    {
        ProgrammingKeysHeader = ProgrammingKeysStrings.ProgrammingKeys;
        NoGridDataAvailableText = SharedStrings.NoProgrammingKeysGridDataText;
        // Indexes the single menu item built in the constructor.
        GridActions[0].Title = ProgrammingKeysStrings.ProgrammingKeysPage_OpenProperties;
        var manageProgrammingKeysButton =
            OverflowButtonBarItems.FirstOrDefault(x => x.Name == "ManageProgrammingKeysButton");
        if (manageProgrammingKeysButton is not null)
        {
            manageProgrammingKeysButton.Content = ProgrammingKeysStrings.ManageProgrammingKeys;
        }

        // We need to load the information again because we are setting
        // the administrators depending on whether there is more than one or not
        Task.Factory.StartNew(() =>
        {
            // Runs on the UI thread. Keys with more than one user get the counted text, single-user
            // keys whose administrator could not be loaded get the generic administrator text, and
            // other keys keep the text Refresh showed.
            _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, (() =>
            {
                foreach (var visibleProgrammingKey in ProgrammingKeys)
                {
                    if (visibleProgrammingKey.UserCount > 1)
                    {
                        visibleProgrammingKey.Administrators = string.Format(
                            ProgrammingKeysStrings.ProgrammingKeysPage_ProgrammingKeyAdministrators,
                            visibleProgrammingKey.UserCount);
                    }
                    else if (visibleProgrammingKey.UserCount == 1 && visibleProgrammingKey.Administrator is null)
                    {
                        visibleProgrammingKey.Administrators =
                            ProgrammingKeysStrings.ProgrammingKeysPage_ProgrammingKeyAdministrator;
                    }

                    // State is mapped again from the stored KeyState enum, because text that is
                    // already localized cannot be translated into the new language.
                    visibleProgrammingKey.State =
                        ProgrammingKeysMappers.ProgrammingKeyStateToLocalizedString(visibleProgrammingKey.KeyState);
                }
            }));
        });
        base.UpdateLocalization();
    }

    public override async Task Refresh()
    {
        // Clears the old page before the query so stale rows are not shown while loading.
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, ClearProgrammingKeys);

        // GridPage and GridPageSize select the page; the label sort keeps the row order stable
        // across pages.
        var programmingKeys = await _programmingKeyQueries.GetPagedProgrammingKeys(new PaginationQueryParameters
        {
            Sort = "label",
            Page = GridPage,
            PageSize = GridPageSize
        });

        // TotalCount is the count across all pages, not the number of rows on this page.
        TotalCount = programmingKeys.TotalCount;
        foreach (var keyDto in programmingKeys.Data)
        {
            // A key with no users keeps an empty administrator text and a null administrator.
            string administrators = string.Empty;
            User? administrator = default;
            try
            {
                // For example, three users give the counted format with 3, while one user triggers
                // a lookup that yields "FirstName LastName".
                if (keyDto.Users.Count > 1)
                {
                    administrators = string.Format(
                        ProgrammingKeysStrings.ProgrammingKeysPage_ProgrammingKeyAdministrators,
                        keyDto.Users.Count);
                }
                else if (keyDto.Users.Count == 1)
                {
                    // The lookups are awaited one after another, so each single-user key costs one
                    // request before its row appears.
                    administrator = await _userQueries.GetUserById(keyDto.Users[0].UserId);
                    administrators = administrator.FirstName + " " + administrator.LastName;
                }
            }
            catch (IxneZoForbiddenException)
            {
                // A forbidden lookup leaves administrator null, which UpdateLocalization later
                // uses to choose the generic text again. Any other exception leaves Refresh with
                // only the rows added so far.
                administrators = ProgrammingKeysStrings.ProgrammingKeysPage_ProgrammingKeyAdministrator;
            }

            var visibleProgrammingKey = new VisibleProgrammingKeyInformation
            {
                Id = keyDto.Id,
                Label = keyDto.Label,
                Blocked = !keyDto.IsActive,
                State = ProgrammingKeysMappers.ProgrammingKeyStateToLocalizedString(keyDto.State),
                Administrators = administrators,
                SerialNumber = keyDto.SerialNumber,
                UserCount = keyDto.Users.Count,
                Administrator = administrator,
                KeyState = keyDto.State
            };

            // Rows are added one at a time on the dispatcher, so the grid fills in as the lookups
            // finish.
            _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher,
                delegate { ProgrammingKeys.Add(visibleProgrammingKey); });
        }

        // Evaluated after all rows are added and awaited before Refresh completes.
        await UpdateOverflowButtonBarIsEnabled();
    }

    private void OpenProgrammingKeyPropertiesWindow(MouseButtonEventArgs args)
    {
        // Ignores events whose source is not the grid itself, including a null args.
        if (args?.Source is not GenericDataGrid dataGrid)
        {
            return;
        }

        // Returns when nothing is selected or the selection is not a key row.
        if (dataGrid.GenericMaterialDesignDataGrid.SelectedItem is not VisibleProgrammingKeyInformation
            visibleProgrammingKey)
        {
            return;
        }

        OpenProgrammingKeyPropertiesWindow(visibleProgrammingKey.Id);
    }

    /// <summary>
    /// Because this method is async void, callers cannot await it. Initialize completes before
    /// ShowDialog, so the dialog opens populated and then blocks until it is closed.
    /// </summary>
    private async void OpenProgrammingKeyPropertiesWindow(Guid programmingKeyId)
    {
        var window = _windowLocator.ResolveWindow<ProgrammingKeyProperties>();
        var viewModel = _viewModelLocator.Resolve<ProgrammingKeyPropertiesViewModel>();
        await viewModel.Initialize(programmingKeyId);
        // Makes the dialog modal over the main window.
        window.Owner = Application.Current.MainWindow;
        window.DataContext = viewModel;
        window.ShowDialog();
    }

    [RelayCommand]
    private void ManageProgrammingKeys()
    {
        var window = _windowLocator.ResolveWindow<ManageProgrammingKeysWizard>();
        var viewModel = _viewModelLocator.Resolve<ManageProgrammingKeysWizardViewModel>();
        viewModel.UserGuide = UserInterfaceConstants.ProgrammingKeysWizardUserGuide;
        // Removing the handler before adding it prevents a double subscription if the locator
        // returns the same view-model instance again.
        viewModel.WizardFinished -= ProgrammingKeysWizardFinished;
        viewModel.WizardFinished += ProgrammingKeysWizardFinished;
        window.DataContext = viewModel;
        window.ShowDialog();
    }

    private async Task UpdateOverflowButtonBarIsEnabled()
    {
        var response = await _premiseQueries.CountPremisesAsync();
        // A count of zero disables the manage button; any other count enables it.
        OverflowButtonBarIsEnabled = response != 0;
    }

    private void ProgrammingKeysWizardFinished(object? sender, EventArgs e)
    {
        // The returned task is discarded, so this handler returns before the reload finishes.
        Refresh();
    }

    private void ClearProgrammingKeys()
    {
        // Called through the dispatcher from Refresh, so the bound collection is changed on the UI
        // thread.
        ProgrammingKeys.Clear();
    }
}
