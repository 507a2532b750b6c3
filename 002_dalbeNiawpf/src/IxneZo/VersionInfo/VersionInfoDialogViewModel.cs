/*
 * Fetches version information for the current UI culture and application version, wraps each entry
 * in a VersionInfoViewModel and expands only the first one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.VersionInfo;
using Get = JaldaTra.Domain.VersionInfo.Get;

namespace dalbeNia.wpf.IxneZo.VersionInfo;

public partial class VersionInfoDialogViewModel : ObservableValidatorBase
{
    private readonly IVersionInfoProvider _versionInfoProvider;

    /// <summary>
    /// The generated VersionInfo property raises change notifications only when the list is
    /// replaced; the Add calls below change this List in place.
    /// </summary>
    [ObservableProperty] private List<VersionInfoViewModel> _versionInfo;

    public VersionInfoDialogViewModel(IVersionInfoProvider versionInfoProvider)
    {
        _versionInfoProvider = versionInfoProvider;

        VersionInfo = new List<VersionInfoViewModel>();
    }

    /// <summary>
    /// Entries are appended without clearing, so each call adds to whatever the list already holds.
    /// </summary>
    public async Task GetVersionInfo()
    {
        Get.VersionInfoDto? versionResponse;

        try
        {
            versionResponse =
                await _versionInfoProvider.GetVersionInfo(System.Globalization.CultureInfo.CurrentUICulture.Name,
                    JaldaTra.Shared.VersionInfo.Version);
        }
        catch (IxneZoNotFoundException)
        {
            // A not-found error becomes an empty list, leaving VersionInfo unchanged; other
            // exceptions propagate to the caller.
            versionResponse = new Get.VersionInfoDto
            {
                VersionInfo = new List<Get.VersionDto>()
            };
        }

        if (versionResponse?.VersionInfo != null)
        {
            foreach (var versionInfo in versionResponse.VersionInfo)
            {
                VersionInfo.Add(new VersionInfoViewModel(versionInfo));
            }
        }

        // Returning early on an empty list keeps the index below from throwing.
        if (VersionInfo.Count == 0)
            return;

        VersionInfo[0].DetailsVisible = true;
    }
}
