/*
 * Runs a two-step wizard for managing administrator roles: a manage page followed by a summary
 * page. Each sub-page under the manage page's Pages becomes one AccessProfile, and they are
 * collected into a single RouteParameters. CacheData stores that result in CachedParameters so
 * GetCachedParameters can return it later without reading the pages again. When the manage page
 * becomes current, the route subscribes to its state changes and toggles the wizard's navigation
 * buttons.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.WizardRouteWorkers.Common;
using System.Runtime.InteropServices;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Presentation;
using JaldaTra.Shared.Users;
using AdminRight = JaldaTra.Shared.Users.AdminRight;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;

public partial class ManageAdministratorRolesRoute(
 IValueFactory routeWorkLocator,
 IViewModelLocator viewModelLocator,
 IMessenger messenger,
 ISnackbarMessageQueue snackbarMessageQueue,
 IDispatcherHelper dispatcherHelper,
 ILocalizationService localizationService)
 : IxneZoRouteViewModelBase<ScheduleMatcher<RouteParameters<AccessProfile>>, RouteParameters<AccessProfile>>(
routeWorkLocator,
messenger,
snackbarMessageQueue,
dispatcherHelper,
localizationService)
{
 private readonly IViewModelLocator _viewModelLocator = viewModelLocator;

 [ObservableProperty]
 private RouteParameters<AccessProfile> _cachedParameters;

 public override void CacheData()
 {
  CachedParameters = GetParameters();
 }

 protected override RouteParameters<AccessProfile> GetParameters()
 {
  ManageAdministratorRolesPageViewModel viewModel = GetPage<ManageAdministratorRolesPageViewModel>();

  List<AccessProfile> administratorRolesToCreate = [];
  // Yields one AccessProfile per sub-page, in the same order as Pages; if Pages is empty, the
  // result holds an empty list.
  administratorRolesToCreate.AddRange(viewModel.Pages.Select(GetAdministratorRoleParameters));

  return new RouteParameters<AccessProfile>(administratorRolesToCreate);
 }

 protected override RouteParameters<AccessProfile> GetCachedParameters() => CachedParameters;

 protected override List<IxneZoWizardPageBase> GetWizardSteps()
 {
  int count = 2;
  List<IxneZoWizardPageBase> pages = new(count);
  // SetCount gives the list two slots, so the span writes below are valid; a list with capacity
  // only would give an empty span, and span[0] would throw.
  CollectionsMarshal.SetCount(pages, count);
  Span<IxneZoWizardPageBase> span = CollectionsMarshal.AsSpan(pages);
  span[0] = _viewModelLocator.Resolve<ManageAdministratorRolesPageViewModel>();
  span[1] = _viewModelLocator.Resolve<ManageAdministratorRolesSummaryPageViewModel>();
  return pages;
 }

 protected override Task OnNavigatedToDonePage()
 {
  GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.AdministratorRolesWizardUserGuide;
  return base.OnNavigatedToDonePage();
 }

 protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
 {
  if (CurrentPage is ManageAdministratorRolesPageViewModel)
  {
   ManageAdministratorRolesPageViewModel page = GetPage<ManageAdministratorRolesPageViewModel>();
   // Removing the handler before adding it keeps repeated visits to this page from attaching it
   // more than once.
   page.ManageAdministratorRolesPageStateChanged -= OnManageAdministratorRolesPageStateChanged;
   page.ManageAdministratorRolesPageStateChanged += OnManageAdministratorRolesPageStateChanged;

   await InitializePage<ManageAdministratorRolesPageViewModel>();
  }
 }

 private AccessProfile GetAdministratorRoleParameters(ManageAdministratorRolePageViewModel viewModel)
 {
  // Every role gets the same Premises list, taken from the parent manage page rather than from the
  // role's own view model.
  ManageAdministratorRolesPageViewModel property = GetPage<ManageAdministratorRolesPageViewModel>();
  return new AccessProfile(
   viewModel.PageId,
   viewModel.BasicInformationViewModel.AdministratorName,
   viewModel.BasicInformationViewModel.AdministratorRoleDescription,
   viewModel.UserRightsViewModel.UserRights
    .Where(o => o.IsSet)
    .Select(o => new AdminRight(o.UserRight))
    .ToList(),
   viewModel.BasicInformationViewModel.PremiseIds,
   property.Premises);
 }

 private void OnManageAdministratorRolesPageStateChanged(object? sender, EventArgs e)
 {
  // Single throws unless Pages contains exactly one manage page.
  IxneZoPageSettings pageSettings = Pages.OfType<ManageAdministratorRolesPageViewModel>().Single().PageSettings;
  // Previous, Next and Cancel are all hidden while the sender is in PremiseSelection, and shown in
  // any other state.
  pageSettings.IsNextButtonVisible =
   ((ManageAdministratorRolesPageViewModel)sender!).State != ManageAdministratorRolesPageState.PremiseSelection;
  pageSettings.IsCancelButtonVisible =
   ((ManageAdministratorRolesPageViewModel)sender!).State != ManageAdministratorRolesPageState.PremiseSelection;
  pageSettings.IsPreviousButtonVisible =
   ((ManageAdministratorRolesPageViewModel)sender!).State != ManageAdministratorRolesPageState.PremiseSelection;
 }
}
