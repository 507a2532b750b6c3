/*
 * Internal choice of banner button layout; None is zero and therefore the default.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.InformationBanner;

internal enum BannerButtonLayout
{
    None,
    Inline,
    StackedBelow
}
