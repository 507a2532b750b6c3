/*
 * Code-behind for a page that refreshes the culture before loading its XAML, then on
 * initialization resolves its view model, binds it and the nested node-viewer model, and awaits a
 * refresh.
 */
using System;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class PremisesPage : UserControl
{
    private readonly IViewModelLocator _viewModelLocator;

    public PremisesPage(IViewModelLocator viewModelLocator, ILocalizationService localizationService)
    {
        _viewModelLocator = viewModelLocator;
        localizationService.RefreshCulture();
        InitializeComponent();
    }

    /// <summary>
    /// Set in the Initialized handler, not the constructor.
    /// </summary>
    private PremisesPageViewModel PremisesPageViewModel { get; set; } = null!;

    private async void PremisesPage_OnInitialized(object sender, EventArgs e)
    {
        PremisesPageViewModel = _viewModelLocator.Resolve<PremisesPageViewModel>();
        DataContext = PremisesPageViewModel;
        // Overrides the context the viewer would otherwise inherit from the page.
        PremisesNodeViewer.DataContext = PremisesPageViewModel.NodeViewerViewModel;
        await PremisesPageViewModel.Refresh();
    }
}
