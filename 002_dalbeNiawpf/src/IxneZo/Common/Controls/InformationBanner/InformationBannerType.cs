/*
 * Internal banner types; Information is zero, so an unassigned field defaults to it.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.InformationBanner;

internal enum InformationBannerType
{
    Information,
    Warning,
    Error,
    Help,
    Tip
}
