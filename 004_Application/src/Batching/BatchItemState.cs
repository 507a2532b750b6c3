namespace JaldaTra.Application.Batching;

/// <summary>
/// The state of one item of a batch run, from queued to its outcome; the feedback converters of the
/// UI colour and animate items by it.
/// </summary>
public enum BatchItemState
{
    Queued,
    Initializing,
    Running,
    Success,
    Failed,
    Canceled,
    CompletedWithErrors
}
