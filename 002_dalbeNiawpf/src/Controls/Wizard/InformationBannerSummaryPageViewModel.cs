/*
 * Summary page view model that can also show an information banner made of styled text. The
 * visibility flag and the banner content are plain properties with no change notification.
 */
using dalbeNia.wpf.Common;
using JaldaTra.Application.Common;
using System.Collections.Generic;

namespace dalbeNia.wpf.Controls.Wizard;

public class InformationBannerSummaryPageViewModel : IxneZoSummaryPageViewModel
{
    private bool _isInformationBannerVisible;
    public bool IsInformationBannerVisible
    {
        get { return _isInformationBannerVisible; }
        set { _isInformationBannerVisible = value; }
    }

    /// <summary>
    /// Starts as an empty list, so readers never get null before content is assigned.
    /// </summary>
    private IReadOnlyList<StyledText> _informationBannerStyledContent = [];
    public IReadOnlyList<StyledText> InformationBannerStyledContent
    {
        get { return _informationBannerStyledContent; }
        set { _informationBannerStyledContent = value; }
    }
}
