/*
 * View model for the basic-information tab of administrator role management, holding the role
 * name, description and assigned premises along with their validation rules. Each name edit
 * updates a helper text and hands a NameChanged notification to a debouncer. Changes to the
 * premises collection recompute an empty-error flag and re-announce the collection property.
 * Premise selection is left to whoever subscribes to SelectPremiseClicked, and Dispose releases
 * the debouncer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage.ManageAdministratorRolesTabPages;

public partial class BasicInformationViewModel : ListControlPageTabPageViewModelBase, IDisposable
{
    private readonly IDebouncer _nameChangedDebouncer;

    [ObservableProperty] private bool _showEmptyError;

    [ObservableProperty] private string _nameHelperText = string.Empty;

    public BasicInformationViewModel(IDebouncerFactory debouncerFactory)
    {
        _nameChangedDebouncer = debouncerFactory.Create();
        Header = SharedStrings.BasicInformation;

        // The handler is attached to the collection that exists at construction, so adding or
        // removing its items refreshes the empty-error state.
        AdministratorRolePremises.CollectionChanged += (_, _) =>
        {
            PremisesChanged();
        };

        AutomationId = "BasicRoleInformation";
    }

    [ObservableProperty]
    [CustomRequired("Validation_Required")]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [NotifyDataErrorInfo]
    [StringLength(255)]
    private string _administratorName = string.Empty;

    partial void OnAdministratorNameChanged(string value)
    {
        // The helper text reads Required only when the name is empty and no validation errors are
        // recorded; otherwise it is cleared.
        NameHelperText = string.IsNullOrEmpty(value) && !HasErrors ? CommonStrings.Required : string.Empty;

        // Each edit's value is captured in the callback given to the debouncer, and the event is
        // raised only if someone is subscribed.
        _nameChangedDebouncer.Debounce(() => NameChanged?.Invoke(this, value));
    }

    [ObservableProperty] private bool _allowEditing = true;

    [ObservableProperty]
    [CustomValidation(typeof(BasicInformationViewModel), nameof(IsAtLeastOnePremiseSelected))]
    private ObservableCollection<VisiblePremisesInformation> _administratorRolePremises = [];

    [RelayCommand]
    private void SelectPremise() => SelectPremiseClicked?.Invoke(this, EventArgs.Empty);

    [TrackForChanges]
    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    private string _administratorRoleDescription = string.Empty;

    [ObservableProperty] private List<Guid> _premiseIds = [];

    [ObservableProperty] private List<PremiseSnapshot> _premises = [];


    /// <summary>
    /// Any non-empty collection passes; an empty one yields the PremisesRequired message.
    /// </summary>
    public static ValidationResult? IsAtLeastOnePremiseSelected(ObservableCollection<VisiblePremisesInformation> administratorRolePremises)
    {
        if (administratorRolePremises.Any())
        {
            return ValidationResult.Success;
        }

        return new ValidationResult(AdministratorRolesStrings.PremisesRequired);
    }

    public event EventHandler? SelectPremiseClicked;

    public event EventHandler<string>? NameChanged;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // The debouncer is released only on an explicit Dispose call.
        if (!disposing) return;
        _nameChangedDebouncer.Dispose();
    }

    internal void PremisesChanged()
    {
        ShowEmptyError = AdministratorRolePremises.Count == 0;
        // Item changes do not raise this property on their own, so it is raised here to make
        // bindings re-read the collection.
        OnPropertyChanged(nameof(AdministratorRolePremises));
    }
}
