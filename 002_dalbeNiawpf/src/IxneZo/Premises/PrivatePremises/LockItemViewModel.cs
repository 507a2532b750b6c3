/*
 * Turns a LockSummary into a read-only item for a list of locks. The constructor reads the lock's
 * id, name, placement code, premise display name and premise id once. The getters only return
 * those fields.
 */
using System;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

public class LockItemViewModel : ObservableValidatorBase, IDataEntity
{
    private readonly string _placementCode;
    private readonly string _premiseDisplayName;
    private readonly Guid _premiseId;
    
    private readonly Guid _id;
    private readonly string _name;

    public LockItemViewModel(LockSummary @lock)
    {
        _premiseDisplayName = @lock.GetDisplayName();
        _premiseId = @lock.GetPremiseId();

        _id = @lock.Id;
        _name = @lock.Name;
        _placementCode = @lock.GetPlacementCode();
    }
    
    
    public string PlacementCode => _placementCode;
    public string DisplayName => _premiseDisplayName;
    public Guid PremiseId => _premiseId;
    /// <summary>
    /// Reuses the lock name, so two locks with the same name get the same automation id.
    /// </summary>
    public string AutomationId => Name;
    public Guid Id => _id;
    public string Name => _name;
}
