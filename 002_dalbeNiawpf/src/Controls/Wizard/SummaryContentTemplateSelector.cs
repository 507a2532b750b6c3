/*
 * Picks the summary-area DataTemplate from the runtime type of the bound page view model. It
 * returns one of three templates that are assigned as properties.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Premises.Manage;
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.Controls.Wizard;

internal class SummaryContentTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// These properties stay null until assigned, and a matching case then returns null.
    /// </summary>
    public DataTemplate SendSignupInvitation { get; set; }
    public DataTemplate PremiseRoleSelector { get; set; }
    
    public DataTemplate SummaryInformationBanner { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        switch (item)
        {
                case PremiseSummaryPageViewModel:
                    return PremiseRoleSelector;
                case UserSummaryPageViewModel:
                    return SendSignupInvitation;
                case InformationBannerSummaryPageViewModel:
                    return SummaryInformationBanner;
                // A null item or any other type falls through here, because a type pattern never
                // matches null; it gets a new empty template.
                default:
                    return new DataTemplate();
        }
    }
}
