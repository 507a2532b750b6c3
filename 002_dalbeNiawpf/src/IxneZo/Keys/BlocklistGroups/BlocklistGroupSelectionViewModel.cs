/*
 * Observable selection item for a blocklist group, with its id, its name, an enabled flag that
 * starts true, and an automation id built from the name.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public partial class BlocklistGroupSelectionViewModel : ObservableValidatorBase
{
    [ObservableProperty]
    private Guid _id;

    /// <summary>
    /// A change to Name also raises a change notification for AutomationId, because that value is
    /// computed from Name.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AutomationId))]
    private string _name;

    [ObservableProperty]
    private bool _isEnabled = true;

    public BlocklistGroupSelectionViewModel(Guid id, string name)
    {
        Id = id;
        Name = name;
    }

    /// <summary>
    /// For example, Name "Main" gives "Selection_Main", and a null Name gives "Selection_".
    /// </summary>
    public string AutomationId => "Selection_" + Name;
}
