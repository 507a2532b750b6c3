using JaldaTra.Domain.Common;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

internal static class ErrorResponseReader
{
    public static IxneZoErrorResponse ParseErrorResponse(
        HttpResponseMessage response, 
        string content, 
        string incomingMethodName)
    {
        IxneZoErrorResponse errorResponse = null;
        string message = $"{incomingMethodName} -> StatusCode: {response.StatusCode}-{content} ";

        try
        {
            // Attempt to parse the content as an error response
            errorResponse = JsonConvert.DeserializeObject<IxneZoErrorResponse>(content);

            if (errorResponse == null)
            {
                // If parsing returns null, the content is not in the expected format
                throw new JsonSerializationException(
                    $"Deserialized content is null or not in the expected format. Content: {content}");
            }

            // Fill the detail field with the incoming method name when it is missing
            if (string.IsNullOrEmpty(errorResponse.Detail))
            {
                errorResponse.Detail = message;
            }
        }
        catch (JsonException)
        {
            // Handle JSON parsing exceptions by creating a default error response
            errorResponse = new IxneZoErrorResponse(
                message, 
                string.Empty, 
                [], 
                (int)response.StatusCode, 
                string.Empty, 
                string.Empty);
        }

        // Return the error response
        return errorResponse;
    }
}
