using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;

/// <summary>
/// Interaction logic for IxneZoWizardFeedbackControl.xaml
/// </summary>
internal partial class IxneZoWizardFeedbackControl : UserControl
{
    /// <summary>
    /// The XAML's x:ClassModifier="internal" must match this class's access, or the generated
    /// partial class won't compile.
    /// </summary>
    public IxneZoWizardFeedbackControl() => this.InitializeComponent();
}

/// <summary>
/// Summary counts: Total, succeeded, failed, skipped.
/// </summary>
internal record ResultCounts(int Total, int Succeeded, int Failed, int Skipped);
