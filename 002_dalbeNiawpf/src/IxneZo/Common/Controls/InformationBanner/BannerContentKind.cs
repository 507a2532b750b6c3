/*
 * Internal kinds of banner content; None is zero and therefore the default.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.InformationBanner;

internal enum BannerContentKind
{
    None,
    Text,
    StyledContent,
    FlowDocument
}
