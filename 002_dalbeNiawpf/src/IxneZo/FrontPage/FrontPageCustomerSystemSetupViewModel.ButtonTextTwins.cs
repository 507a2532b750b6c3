/*
 * Holds the bindable state for part of the customer-system setup view model: two flags and the
 * header and button texts. The ObservableProperty attribute makes the toolkit generate a public
 * property for each underscore field, and that property raises change notification when its value
 * changes.
 */
using dalbeNia.Application.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common.Messaging;
using dalbeNia.wpf.Common;
using System.Windows;
using Autofac;
using MaterialDesignThemes.Wpf;
using dalbeNia.Shared;

namespace dalbeNia.wpf.IxneZo.FrontPage
{
    public partial class FrontPageCustomerSystemSetupViewModel : LocalizableObservableValidator
    {
        [ObservableProperty] private bool _isThereAnyPremisesAndHasUserManagePremisesRight;
        [ObservableProperty] private bool _areThereAnyPremisesEnabled;
        /// <summary>
        /// These text fields start as null, so bound controls show no text until a value is
        /// assigned.
        /// </summary>
        [ObservableProperty] private string _headerText;
        [ObservableProperty] private string _editCustomerSystemButtonText;
        [ObservableProperty] private string _manageAdministratorRolesText;
        [ObservableProperty] private string _assignAdminRolesText;
        [ObservableProperty] private string _manageProgrammingKeysText;
        [ObservableProperty] private string _addFloorPlanButtonText;
        [ObservableProperty] private string _manageDevicesText;
        [ObservableProperty] private string _manageLockGroupsText;
        [ObservableProperty] private string _manageKeyBlockingGroupsText;
    }
}
