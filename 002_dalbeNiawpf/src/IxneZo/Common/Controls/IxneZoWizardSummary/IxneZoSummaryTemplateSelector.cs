/*
 * Selects the data template for wizard summary entries: any item implementing the summary-item
 * interface gets the SummaryItemTemplate resource, and anything else gets null.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary;

public class IxneZoSummaryTemplateSelector : DataTemplateSelector
{
    public override DataTemplate? SelectTemplate(object item, DependencyObject container)
    {
        if (container is not FrameworkElement element)
        {
            return null;
        }

        if (item is JaldaTra.Application.Common.Wizards.IWizardSummaryItem)
        {
            // FindResource throws if the key is missing, and the cast returns null if the resource
            // is not a DataTemplate.
            return element.FindResource("SummaryItemTemplate") as DataTemplate;
        }

        return null;
    }
}
