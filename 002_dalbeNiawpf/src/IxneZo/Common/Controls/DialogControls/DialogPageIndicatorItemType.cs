/*
 * Internal marking for a page indicator item: visited, not visited, or current page.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.DialogControls;

internal enum DialogPageIndicatorItemType
{
    VisitedPage,
    NotVisitedPage,
    CurrentPage
}
