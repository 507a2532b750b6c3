/*
 * Code-behind for a front page that gets its view model from an injected locator, refreshes the
 * culture before building its XAML content, and binds a refreshed view model on initialization.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.FrontPage;

internal partial class FrontPage : UserControl
{
    private readonly IViewModelLocator _viewModelLocator;

    private IViewModelLocator ViewModelLocator
    {
        get
        {
            return _viewModelLocator;
        }
    }

    public FrontPage(IViewModelLocator viewModelLocator, ILocalizationService localizationService)
    {
        _viewModelLocator = viewModelLocator;
        // Called before InitializeComponent, so elements built from XAML are created after the
        // culture refresh.
        localizationService.RefreshCulture();
        InitializeComponent();
    }

    private async void FrontPage_OnInitialized(object sender, EventArgs e)
    {
        FrontPageViewModel frontPageViewModel = ViewModelLocator.Resolve<FrontPageViewModel>();
        await frontPageViewModel.Refresh();
        // DataContext is set only after Refresh completes, so bindings first see refreshed data.
        DataContext = frontPageViewModel;
    }
}
