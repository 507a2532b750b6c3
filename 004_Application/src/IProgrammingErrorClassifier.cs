/*
 * Exposes an error code, and judges each ProgrammingException as retryable and describes it.
 */
using JaldaTra.Domain.Common.Exceptions;

public interface IProgrammingErrorClassifier
{
    int ErrorCode { get; }

    bool IsRetryable(ProgrammingException exception);

    string DescribeError(ProgrammingException exception);
}
