using dalbeNia.wpf.Controls.Wizard.ListControl;

namespace dalbeNia.wpf.Controls.Wizard;

/// <summary>
/// The current state of a WizardPage.
/// </summary>
public enum WizardPageIconState
{
    /// <summary>
    /// Starts at 1, so default(WizardPageIconState) is zero and names no icon.
    /// </summary>
    DefaultIcon = 1,
    SelectedIcon = 2,
    DoneIcon = 3
}
