/*
 * View model for a wizard page that edits a list of premise types, built on a generic list-wizard
 * base given a title and a flag. It seeds the list with seven default types, from region down to
 * apartment. It also converts each way between a PremiseType and the per-item page view model, and
 * supplies an empty seed for new entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Shared;
using JaldaTra.Shared.Premises;

namespace dalbeNia.wpf.IxneZo.Premises;

public partial class EditPremiseTypesPageViewModel()
    : WizardListPageBase<EditPremiseTypePageViewModel, PremiseType>(SharedStrings.PremiseTypes, true)
{
    [ObservableProperty] private string _pageDescription = PremiseStrings.EditPremiseTypesPage_Description;

    public override string GetSingularName() => SharedStrings.Type;
    public override string GetPluralName() => SharedStrings.Types;

    /// <summary>
    /// Uses the page's own title when set; otherwise uses the new-type resource string, or empty if
    /// that resource is null.
    /// </summary>
    protected override string GetNewPageTitle(EditPremiseTypePageViewModel page) =>
        string.IsNullOrEmpty(page.PageTitle) ? PremiseStrings.NewPremisesType ?? string.Empty : page.PageTitle;

    protected override Task<IList<PremiseType>> InitializeListWizard()
    {
        PremiseType outside = new() { Name = "Region", Icon = PremiseIcon.Region };
            
        PremiseType country = new() { Name = "Country", Icon = PremiseIcon.Country };
            
        PremiseType city = new() { Name = "City", Icon = PremiseIcon.City };
            
        PremiseType building = new() { Name = "Building", Icon = PremiseIcon.Building };
            
        PremiseType stairCase = new() { Name = "Staircase", Icon = PremiseIcon.Staircase };

        PremiseType floor = new() { Name = "Floor", Icon = PremiseIcon.Floor };
            
        PremiseType apartment = new() { Name = "Apartment", Icon = PremiseIcon.Apartment };

        // The list is ready at once, so it is wrapped in a completed task with nothing to await.
        return Task.FromResult<IList<PremiseType>>([outside, country, city, building, stairCase, floor, apartment]);
    }

    protected override EditPremiseTypePageViewModel DataToView(PremiseType source, bool isNew) =>
        new(source.Name, source.Icon, IconMappers.GetIconButtons(source.Icon));

    /// <summary>
    /// The page's id, title and chosen icon become the type's Id, Name and Icon.
    /// </summary>
    protected override PremiseType ViewToData(EditPremiseTypePageViewModel view) => new()
    {
        Id = view.PageId,
        Name = view.PageTitle,
        Icon = view.SelectedPremiseIcon,
    };

    protected override PremiseType EmptySeedData() => new();
}
