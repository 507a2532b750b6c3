/*
 * Code-behind for a wizard summary item template whose two click handlers read the clicked
 * Button's DataContext as an IWizardSummaryItem. One flips that item's IsExpanded flag; the other
 * shows its TaskResult as formatted text in a modal TechnicalDetailsWindow. Each handler returns
 * silently when the sender is not a Button or its DataContext is not that item type.
 */
using System.Windows;
using System.Windows.Controls;
using JaldaTra.Application.Common.Wizards;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardSummary
{
    public partial class IxneZoWizardSummaryItemTemplate
    {
        public IxneZoWizardSummaryItemTemplate()
        {
            InitializeComponent();
        }

        private static string Prettify(ErrorReport result)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("DateTimeUtc: " + result.Timestamp);

            // REST exceptions format their own details; any other error falls back to the report's
            // Message.
            if (result.InnerException is JaldaTra.Domain.Common.Exceptions.IxneZoRestException restEx)
            {
                sb.Append(restEx.Prettify());
            }
            else
            {
                sb.AppendLine($"Error: {result.Message}");
            }
            return sb.ToString();
        }

        private void ShowTechnicalDetails_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;
            var item = button.DataContext as IWizardSummaryItem;
            if (item == null) return;

            var window = new TechnicalDetailsWindow();
            window.RichTextBox.Text = Prettify(item.TaskResult);
            // ShowDialog blocks until the details window is closed.
            window.ShowDialog();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;
            var item = button.DataContext as IWizardSummaryItem;
            if (item == null) return;

            item.IsExpanded = !item.IsExpanded;
        }
    }
}
