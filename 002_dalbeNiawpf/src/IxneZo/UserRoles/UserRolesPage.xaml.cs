/*
 * Code-behind for the user roles page, which takes a view model locator and a localization service
 * through its constructor. The constructor refreshes the culture before InitializeComponent builds
 * the XAML. When the control is initialized, the page resolves its view model, makes it the
 * DataContext and then awaits its Refresh.
 */
using System;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    /// <summary>
    /// Interaction logic for UserRolesPage.xaml.
    /// </summary>
    public partial class UserRolesPage : System.Windows.Controls.UserControl
    {

        private readonly IViewModelLocator _viewModelLocator;
        private UserRolesPageViewModel _userRolesPageViewModel;

        public UserRolesPage(IViewModelLocator viewModelLocator, ILocalizationService localizationService)
        {
            _viewModelLocator = viewModelLocator;
            localizationService.RefreshCulture();
            InitializeComponent();
        }

        private UserRolesPageViewModel UserRolesPageViewModel { get => _userRolesPageViewModel; set => _userRolesPageViewModel = value; }

        /// <summary>
        /// As an async void handler, this returns to the caller at the first await, and Refresh
        /// finishes afterwards.
        /// </summary>
        private async void UserRolesPage_OnInitialized(object? sender, EventArgs e)
        {
            UserRolesPageViewModel = _viewModelLocator.Resolve<UserRolesPageViewModel>();
            // DataContext is set before Refresh runs, so bindings already target this view model
            // when its data loads.
            DataContext = UserRolesPageViewModel;
            await UserRolesPageViewModel.Refresh();
        }
    }
}
