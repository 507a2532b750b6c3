using JaldaTra.Domain;
using JaldaTra.Domain.Common.Interfaces;
using JaldaTra.Domain.Api.Entities;
using System;

public partial class RequestKeyBuilder : IKeyClient
{
    private const string _XION_COMMAND_TYPE = "2B";
    private const string _XION_Command_Type_V3 = "2E";
    private const string _XION_Command_Type_V4 = "2F";
    private readonly FobController _apiManager;

    public RequestKeyBuilder(FobController apiManager)
    {
        _apiManager = apiManager;
    }

    public string BuildRequestKey(string hexCommands, string loggerSN, int attempts)
    {
        if (hexCommands.Length == 1)
        {
            hexCommands = $"{GetCommandQualifier(CommandQualifierOptions.Broadcast)}{hexCommands}";
        }

        var stringGuidEmpty = loggerSN ?? Guid.Empty.ToString().Replace(GetCommandType(2), "");
        var response = _apiManager.CreateRadioCommandA(GetCommandType(2), hexCommands + stringGuidEmpty, attempts);

        if (response.IsSuccess)
            return response.Result;

        throw new JaldaTra.Domain.Common.Exceptions.SendCommandException(response.Error.Message);
    }

    public string BuildShortKey(string hexCommands, Guid loggerId)
    {
        if (hexCommands.Length == 1)
        {
            hexCommands = $"{GetCommandQualifier(CommandQualifierOptions.Broadcast)}{hexCommands}";
        }

        var guidWithoutLines = loggerId.ToString().Replace(GetCommandType(2), "");

        var response = _apiManager.CreateRadioCommandA(GetCommandType(2), hexCommands + guidWithoutLines);

        if (response.IsSuccess)
        {
            if (response.Result == null)
            {
                return string.Empty;
            }

            var betterHex = response.Result.Substring(58, response.Result.Length - 58);

            return response.Result.Substring(0, 24) + betterHex;
        }

        throw new JaldaTra.Domain.Common.Exceptions.SendCommandException(response.Error.Message);
    }

    public string ResolveKey(string hexCommands, string nextDestinationSN, Guid loggerId, bool isV41Support = false)
    {
        if (string.IsNullOrEmpty(hexCommands))
        {
            throw new ArgumentException($"{nameof(hexCommands)}", nameof(hexCommands));
        }

        var destinationType = int.Parse(nextDestinationSN);

        string commandPrefix;
        if (isV41Support)
        {
            commandPrefix = GetCommandType(4);
        }
        else
        {
            var isShortDestination = destinationType == 2 || destinationType == 4;
            commandPrefix = isShortDestination
                ? GetCommandType(3)
                : loggerId.ToString().Replace(GetCommandType(2), "");
        }

        var response = _apiManager.CreateRadioCommandA(GetCommandType(2), commandPrefix + nextDestinationSN + hexCommands);

        if (response.IsSuccess)
            return response.Result;

        throw new JaldaTra.Domain.Common.Exceptions.SendCommandException(response.Error.Message);
    }
}
