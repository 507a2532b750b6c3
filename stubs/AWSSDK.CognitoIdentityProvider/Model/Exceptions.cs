// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package, written from its callers:
// the errors of the sign-in service that the code catches.
using System.Net;
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider.Model;

public class AmazonCognitoIdentityProviderException(string message, HttpStatusCode status = HttpStatusCode.BadRequest)
    : AmazonServiceException(message, null, status);

public class InvalidParameterException(string message) : AmazonCognitoIdentityProviderException(message);
public class NotAuthorizedException(string message) : AmazonCognitoIdentityProviderException(message);
public class UserNotConfirmedException(string message) : AmazonCognitoIdentityProviderException(message);
public class UserNotFoundException(string message) : AmazonCognitoIdentityProviderException(message);
public class PasswordResetRequiredException(string message) : AmazonCognitoIdentityProviderException(message);
public class CodeMismatchException(string message) : AmazonCognitoIdentityProviderException(message);
public class LimitExceededException(string message) : AmazonCognitoIdentityProviderException(message);
public class UsernameExistsException(string message) : AmazonCognitoIdentityProviderException(message);
public class UserLambdaValidationException(string message) : AmazonCognitoIdentityProviderException(message);
public class EnableSoftwareTokenMFAException(string message) : AmazonCognitoIdentityProviderException(message);
