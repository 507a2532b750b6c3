/*
 * Builds framed request strings for a logger by joining hex commands with an identifier or prefix
 * and passing the result to the controller's BuildFramedRequest under command type 2B. Each public
 * method returns the controller's value on success and throws SendCommandException with the
 * controller's error message otherwise. A single-digit command is first widened with the Broadcast
 * qualifier digit.
 */
using JaldaTra.Domain;
using System;

public partial class RequestKeyBuilder : IPathBuilder
{
    private const string _XION_COMMAND_TYPE = "2B";
    private const string _XION_Command_Type_V3 = "2E";
    private const string _XION_Command_Type_V4 = "2F";
    private const int DefaultAttempts = 25;
    private readonly FobController _apiManager;

    public RequestKeyBuilder(FobController apiManager)
    {
        _apiManager = apiManager;
    }

    public string BuildRequestKey(string hexCommands, string loggerSN, int attempts)
    {
        // A one-character command gets the Broadcast enum value, written as uppercase hex, placed
        // in front of it before it is framed.
        if (hexCommands.Length == 1)
        {
            hexCommands = $"{GetCommandQualifier(CommandQualifierOptions.Broadcast)}{hexCommands}";
        }

        // A non-null loggerSN is used as given; otherwise the Guid.Empty text is used, with every
        // occurrence of the command type string removed.
        var stringGuidEmpty = loggerSN ?? Guid.Empty.ToString().Replace(GetCommandType(2), "");
        var response = _apiManager.BuildFramedRequest(GetCommandType(2), hexCommands + stringGuidEmpty, attempts);

        if (!response.HasError())
            return response.Value;

        throw new JaldaTra.Domain.Common.Exceptions.SendCommandException(response.Error.Message);
    }

    public string BuildShortKey(string hexCommands, Guid loggerId)
    {
        if (hexCommands.Length == 1)
        {
            hexCommands = $"{GetCommandQualifier(CommandQualifierOptions.Broadcast)}{hexCommands}";
        }

        var guidWithoutLines = loggerId.ToString().Replace(GetCommandType(2), "");

        var response = _apiManager.BuildFramedRequest(GetCommandType(2), hexCommands + guidWithoutLines, DefaultAttempts);

        if (!response.HasError())
        {
            if (response.Value == null)
            {
                return string.Empty;
            }

            // Keeps the first 24 characters and everything from index 58 on, dropping characters
            // 24 to 57. For example, a 70-character response becomes 24 + 12 = 36 characters. A
            // response shorter than 58 characters makes Substring throw.
            var betterHex = response.Value.Substring(58, response.Value.Length - 58);

            return response.Value.Substring(0, 24) + betterHex;
        }

        throw new JaldaTra.Domain.Common.Exceptions.SendCommandException(response.Error.Message);
    }

    public string ResolveKey(string hexCommands, string nextDestinationSN, Guid loggerId, bool isV41Support = false)
    {
        if (string.IsNullOrEmpty(hexCommands))
        {
            throw new ArgumentException($"{nameof(hexCommands)}", nameof(hexCommands));
        }

        // nextDestinationSN must parse as an int, or int.Parse throws. The parsed number only
        // chooses the prefix; the original text goes into the request.
        var destinationType = int.Parse(nextDestinationSN);

        string commandPrefix;
        if (isV41Support)
        {
            commandPrefix = GetCommandType(4);
        }
        else
        {
            // Without V4.1 support, destinations 2 and 4 take the 2E prefix, and any other
            // destination takes the logger GUID text with 2B removed.
            var isShortDestination = destinationType == 2 || destinationType == 4;
            commandPrefix = isShortDestination
                ? GetCommandType(3)
                : loggerId.ToString().Replace(GetCommandType(2), "");
        }

        var response = _apiManager.BuildFramedRequest(GetCommandType(2), commandPrefix + nextDestinationSN + hexCommands, DefaultAttempts);

        if (!response.HasError())
            return response.Value;

        throw new JaldaTra.Domain.Common.Exceptions.SendCommandException(response.Error.Message);
    }

    /// <summary>
    /// The command type of a protocol version: 3 and 4 have their own, any other takes the first.
    /// </summary>
    private static string GetCommandType(int version)
    {
        return version switch
        {
            3 => _XION_Command_Type_V3,
            4 => _XION_Command_Type_V4,
            _ => _XION_COMMAND_TYPE,
        };
    }

    /// <summary>
    /// The high digit that makes a one-digit command a whole byte.
    /// </summary>
    private static string GetCommandQualifier(CommandQualifierOptions option)
    {
        return ((int)option).ToString("X");
    }
}
