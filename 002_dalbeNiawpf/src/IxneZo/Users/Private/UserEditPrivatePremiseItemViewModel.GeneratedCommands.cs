using dalbeNia.wpf.Common;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.Roles;
using JaldaTra.Domain;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
namespace dalbeNia.wpf.IxneZo.Users.Private;
public partial class UserEditPrivatePremiseItemViewModel : ObservableValidatorBase, ICloneable, IEquatable<UserEditPrivatePremiseItemViewModel>
{
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand ExpandCollapseUsersCommand
    {
        get
        {
            return expandCollapseUsersCommand ?? (expandCollapseUsersCommand = new RelayCommand(ExpandCollapseUsers));
        }
    }
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand ExpandCommand
    {
        get
        {
            return expandCommand ?? (expandCommand = new RelayCommand(Expand));
        }
    }
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand ShowOrHideTimeZonesCommand
    {
        get
        {
            return showOrHideTimeZonesCommand ?? (showOrHideTimeZonesCommand = new RelayCommand(ShowOrHideTimeZones));
        }
    }
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand NavigateToRolesCommand
    {
        get
        {
            return navigateToRolesCommand ?? (navigateToRolesCommand = new RelayCommand(NavigateToRoles));
        }
    }
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand<ValidityPeriodViewModel?> EndValidityPeriodCommand
    {
        get
        {
            return endValidityPeriodCommand ?? (endValidityPeriodCommand = new RelayCommand<ValidityPeriodViewModel?>(EndValidityPeriod));
        }
    }
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand ExpandAndMarkAsSelectedCommand
    {
        get
        {
            return expandAndMarkAsSelectedCommand ?? (expandAndMarkAsSelectedCommand = new RelayCommand(ExpandAndMarkAsSelected));
        }
    }
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand AddValidityPeriodCommand
    {
        get
        {
            return addValidityPeriodCommand ?? (addValidityPeriodCommand = new RelayCommand(AddValidityPeriod));
        }
    }
    [GeneratedCode("CommunityToolkit.Mvvm.SourceGenerators.RelayCommandGenerator", "8.4.0.0"), ExcludeFromCodeCoverage]
    public IRelayCommand<Guid> ValidityPeriodChangedCommand
    {
        get
        {
            return validityPeriodChangedCommand ?? (validityPeriodChangedCommand = new RelayCommand<Guid>(ValidityPeriodChanged));
        }
    }
}
