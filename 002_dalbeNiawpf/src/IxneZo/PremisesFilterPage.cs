using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common.Controls;

namespace dalbeNia.wpf.IxneZo;

/// <summary>
/// A manager-window page whose grid is filtered by premises: the users and devices pages. The
/// filter button hands the selected premise ids to <see cref="PremiseSelected"/>, which keeps them
/// in <see cref="PremiseIdsFilter"/> for the page's queries and reloads the grid.
/// </summary>
public abstract partial class PremisesFilterPage : ManagerViewPageViewModelBase
{
    [ObservableProperty]
    private FilterPremisesButtonViewModel _filterPremisesButtonViewModel = new();

    protected PremisesFilterPage(IMessenger messenger, ILocalizationService localizationService, Guid pageId)
        : base(messenger, localizationService, pageId)
    {
    }

    /// <summary>
    /// The premise ids the grid is filtered by; empty when no premise is selected.
    /// </summary>
    protected List<Guid> PremiseIdsFilter { get; private set; } = [];

    /// <summary>
    /// Keeps the selected premise ids and reloads the grid with them.
    /// </summary>
    protected Task PremiseSelected(List<Guid> premiseIds)
    {
        PremiseIdsFilter = premiseIds;
        return Refresh();
    }
}
