using System;

namespace dalbeNia.wpf.IxneZo.Common;

public class CheckableRowViewModel
{
    public CheckableRowViewModel(string name, Guid id, bool isSelected)
    {
        Name = name;
        Id = id;
        IsSelected = isSelected;
    }

    /// <summary>
    /// Tracks Name, so renaming changes the id, and rows with duplicate names share one id.
    /// </summary>
    public string AutomationId => Name;

    public string Name { get; set; }

    /// <summary>
    /// The id of the entity used to submit it to the API.
    /// </summary>
    public Guid Id { get; set; }

    public bool IsSelected { get; set; }
}
