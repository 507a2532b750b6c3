/*
 * Code-behind for the administrator roles page. The constructor keeps the view-model locator and
 * refreshes the localization culture before InitializeComponent builds the XAML. When the page's
 * Initialized event fires, it resolves the view model, binds it as DataContext and awaits its
 * first Refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Autofac;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles
{
    internal partial class AdministratorRolesPage : UserControl
    {
        private AdministratorRolesPageViewModel? _administratorRolesPageViewModel;
        private readonly IViewModelLocator _viewModelLocator;

        public AdministratorRolesPage(IViewModelLocator viewModelLocator, ILocalizationService localizationService)
        {
            _viewModelLocator = viewModelLocator;
            localizationService.RefreshCulture();

            InitializeComponent();
        }

        private AdministratorRolesPageViewModel? AdministratorRolesPageViewModel
        {
            get => _administratorRolesPageViewModel;
            set => _administratorRolesPageViewModel = value;
        }

        /// <summary>
        /// If the locator returns null, DataContext is set to null and no refresh runs.
        /// </summary>
        private async void AdministratorRolesPage_OnInitialized(object? sender, EventArgs e)
        {
            AdministratorRolesPageViewModel = _viewModelLocator?.Resolve<AdministratorRolesPageViewModel>();
            DataContext = AdministratorRolesPageViewModel;

            // Refresh when the page displays
            if (AdministratorRolesPageViewModel != null)
                await AdministratorRolesPageViewModel.Refresh();
        }
    }
}
