/*
 * Describes one selectable region, a Cognito environment with a display name and a name, as
 * observable properties generated by the toolkit.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using JaldaTra.Application.CustomerSystem;

namespace dalbeNia.wpf.IxneZo.Login;

public partial class RegionItemViewModel : ObservableValidatorBase, IRegionItemViewModel
{
    [ObservableProperty]
    private CognitoEnvironment _cognitoEnvironment;

    [ObservableProperty]
    private string _displayName;

    [ObservableProperty]
    private string _name;
}
