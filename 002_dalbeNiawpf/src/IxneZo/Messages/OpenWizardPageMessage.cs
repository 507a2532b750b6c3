using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Messages;

/// <summary>
/// The type argument selects the page, limited to IxneZoWizardPageBase types.
/// </summary>
internal class OpenWizardPageMessage<T>() where T : IxneZoWizardPageBase;
