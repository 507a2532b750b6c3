/*
 * Holds the details of one programming key shown to the user. Label, SerialNumber, State and
 * Administrators carry Display attributes with localized names and orders 0 to 3. Only State and
 * Administrators raise change notifications, so changes to the other properties don't reach bound
 * views.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

using CommunityToolkit.Mvvm.ComponentModel;

using dalbeNia.wpf.IxneZo.Common;

using JaldaTra.Application.Users;
using JaldaTra.Shared;
using JaldaTra.Shared.ProgrammingKeys;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys;

/// <summary>
/// This class represent the ProgrammingKey Information that the user can see.
/// </summary>
public partial class VisibleProgrammingKeyInformation : ObservableObject
{
    public bool Blocked { get; set; }
    public Guid Id { get; set; }

    [Display(Name = nameof(SharedStrings.Label), ResourceType = typeof(SharedStrings), Order = 0)]
    public string Label { get; set; } = null!;

    [Display(Name = nameof(SharedStrings.SerialNumber), ResourceType = typeof(SharedStrings), Order = 1)]
    public int SerialNumber { get; set; }
    public int UserCount { get; set; }
    public User Administrator { get; set; } = null!;
    public ProgrammingKeyState KeyState { get; set; }

    /// <summary>
    /// Nothing here derives this from KeyState, so the caller must set it, for example with
    /// ProgrammingKeyStateToLocalizedString.
    /// </summary>
    [Display(Name = nameof(CommonStrings.Status), ResourceType = typeof(CommonStrings), Order = 2)]
    [ObservableProperty]
    public partial string State {get;set;}
    
    /// <summary>
    /// nameof(Administrator) yields "Administrator", the key looked up in SharedStrings.
    /// </summary>
    [Display(Name = nameof(Administrator), ResourceType = typeof(SharedStrings), Order = 3)]
    [ObservableProperty]
    public partial string Administrators { get; set; }
}
