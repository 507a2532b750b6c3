/*
 * Holds the application Cognito environment and user pool id as read-only values from the
 * constructor.
 */
using AppCognitoEnvironment = JaldaTra.Application.CustomerSystem.CognitoEnvironment;

public class CognitoConfig(AppCognitoEnvironment environment, string userPoolId)
{
    public AppCognitoEnvironment Environment => environment;
    public string UserPoolId => userPoolId;
}
