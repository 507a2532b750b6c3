/*
 * Reports Cognito availability synchronously and validates one environment asynchronously.
 */
using JaldaTra.Application.CustomerSystem;

public interface ICognitoAvailability
{
    bool IsCognitoAvailable();
    Task<bool> ValidateCognitoEnvironment(CognitoEnvironment environment);
}
