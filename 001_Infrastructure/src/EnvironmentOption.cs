using JaldaTra.Application.CustomerSystem;

/// <summary>
/// A sign-in environment offered for choice, with the name shown for it.
/// </summary>
public record EnvironmentOption(CognitoEnvironment Environment, string DisplayName);
