/*
 * Programming key error states; None is 0, the others 1 through 4.
 */
namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

public enum ProgrammingKeyErrorState
{
    None,
    ProgrammingFailed = 1,
    RetryPostponed = 2,
    ClearingFailed = 3,
    ClearingRetryPostponed = 4
}
