namespace dalbeNia.wpf.Controls.Wizard.Messages
{
    /// <summary>
    /// Sent when a wizard is closed before it finished.
    /// </summary>
    public class WizardCanceledMessage
    {
    }
}
