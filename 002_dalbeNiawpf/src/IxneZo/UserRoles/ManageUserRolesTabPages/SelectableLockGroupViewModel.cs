/*
 * Wraps a lock group document as a selectable, observable entity that exposes the group's Id and
 * Name and uses the name as its automation ID.
 */
using System.CodeDom.Compiler;
using CommunityToolkit.Mvvm.ComponentModel;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class SelectableLockGroupViewModel(Document lockGroup)
    : ObservableObject, IDataEntity {
    [ObservableProperty] private bool _isSelected;


    [ObservableProperty] private string _automationId = lockGroup.Name;

    public Document LockGroup { get; } = lockGroup;
    public Guid Id => LockGroup.Id;
    public string Name => LockGroup.Name;
}
