/*
 * Code-behind for the blocked keys page. The constructor keeps the view model locator and
 * refreshes the culture before building the XAML. On initialization the page resolves its view
 * model, binds it, then awaits its first refresh.
 */
using System.Windows;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Keys;

internal partial class BlockedKeysPage
{
    private BlockedKeysPageViewModel _blockedKeysPage;
    private readonly IViewModelLocator _viewModelLocator;

    public BlockedKeysPage(IViewModelLocator viewModelLocator, ILocalizationService localizationService)
    {
        _viewModelLocator = viewModelLocator;
        localizationService.RefreshCulture();
        InitializeComponent();
    }

    private IViewModelLocator ViewModelLocator => _viewModelLocator;

    private async void BlockedKeysPage_OnInitialized(object? sender, EventArgs e)
    {
        _blockedKeysPage = ViewModelLocator.Resolve<BlockedKeysPageViewModel>();
        // The view model becomes the DataContext before Refresh is awaited, so the bindings are
        // attached while the data loads.
        DataContext = _blockedKeysPage;
        await _blockedKeysPage.Refresh();
    }
}
