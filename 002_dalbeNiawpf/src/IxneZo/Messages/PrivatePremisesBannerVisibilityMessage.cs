/*
 * Pairs a premise role Guid with a show flag, and both getters return the constructor arguments
 * unchanged.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class PrivatePremisesBannerVisibilityMessage(Guid premiseRoleId, bool showBanner)
{
    public Guid PremiseRoleId => premiseRoleId;
    public bool ShowBanner => showBanner;
}
