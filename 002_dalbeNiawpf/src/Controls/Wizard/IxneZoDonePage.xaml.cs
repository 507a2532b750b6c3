/*
 * Code-behind for a wizard's done page whose button toggles the summary between shown and
 * collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.Resources;

namespace dalbeNia.wpf.Controls.Wizard;

/// <summary>
/// Interaction logic for IxneZoDonePage.xaml
/// </summary>
public partial class IxneZoDonePage : UserControl
{
  public IxneZoDonePage()
  {
    InitializeComponent();
  }

  private void ShowSummaryTextButton_Click(object sender, RoutedEventArgs e)
  {
    if (this.SummaryControl.Visibility == Visibility.Visible)
    {
      this.SummaryControl.Visibility = Visibility.Collapsed;
    }
    else
    {
      this.SummaryControl.Visibility = Visibility.Visible;
    }

    // Visibility is read back after the toggle so the text and arrows match the new state; a
    // Hidden summary counts as closed and opens on click.
    var isVisible = this.SummaryControl.Visibility == Visibility.Visible;

    this.SummaryToggleText.Text = isVisible
      ? JaldaTraStrings.HideSummaryButtonText
      : JaldaTraStrings.ShowSummaryButtonText;

    this.UpArrow.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
    this.DownArrow.Visibility = isVisible ? Visibility.Collapsed : Visibility.Visible;
  }
}
