/*
 * Resolves and binds the page's view model: the constructor stores the locator and refreshes
 * culture, and the initialization handler later resolves the view model, sets it as DataContext,
 * then awaits its Refresh.
 */
using dalbeNia.wpf.IxneZo.Common.Controls;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys;

/// <summary>
///     Interaction logic for ProgrammingKeysPage.xaml
/// </summary>
internal partial class ProgrammingKeysPage : UserControl
{
    private readonly IViewModelLocator _viewModelLocator;

    public ProgrammingKeysPage(
        IViewModelLocator viewModelLocator,
        ILocalizationService localizationService)
    {
        _viewModelLocator = viewModelLocator;
        // Runs before InitializeComponent builds the XAML content.
        localizationService.RefreshCulture();

        InitializeComponent();
    }

    private ProgrammingKeysPageViewModel? _programmingKeysPageViewModel;
    /// <summary>
    /// The getter asserts non-null, so it is valid only after the initialization handler assigns
    /// it.
    /// </summary>
    private ProgrammingKeysPageViewModel ProgrammingKeysPageViewModel { get => _programmingKeysPageViewModel!; set => _programmingKeysPageViewModel = value; }

    private async void ProgrammingKeysPage_OnInitialized(object? sender, EventArgs e)
    {
        ProgrammingKeysPageViewModel = _viewModelLocator.Resolve<ProgrammingKeysPageViewModel>();
        // DataContext is set before awaiting Refresh, so bindings attach before the data loads.
        DataContext = ProgrammingKeysPageViewModel;
        await ProgrammingKeysPageViewModel.Refresh();
    }
}
