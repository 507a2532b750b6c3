namespace dalbeNia.wpf.IxneZo.Common.Controls.IxneZoWizardFeedback;

/// <summary>
/// The outcome of one batch of the done page's feedback: every action succeeded, none did, some
/// did, or the batch was not run because an earlier one failed.
/// </summary>
public enum BatchResult
{
    Success,
    Failed,
    PartiallySucceeded,
    Aborted
}
