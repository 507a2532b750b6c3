/*
 * Value record of an enabled flag, environment and optional code verifier.
 */
using JaldaTra.Application.CustomerSystem;

public record CognitoEnvironmentState(bool IsEnabled, CognitoEnvironment Environment, string CodeVerifier = null);
