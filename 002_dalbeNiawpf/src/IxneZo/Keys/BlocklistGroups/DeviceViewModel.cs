/*
 * Holds one device's id, name and premise id as observable properties for binding.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public partial class DeviceViewModel : ObservableValidatorBase, ICloneable
{
    public DeviceViewModel(Guid id, string name, Guid premiseId)
    {
        Id = id;
        Name = name;
        PremiseId = premiseId;
    }

    [ObservableProperty]
    private Guid _id;

    [ObservableProperty]
    private string _name;

    [ObservableProperty]
    private Guid _premiseId;

    public object Clone()
    {
        // The copy is built through the constructor, so it carries the same three values as a
        // separate object.
        return new DeviceViewModel(Id, Name, PremiseId);
    }
}
