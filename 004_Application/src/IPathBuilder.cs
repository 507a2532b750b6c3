public interface IPathBuilder
{
    string BuildRequestKey(string hexCommands, string loggerSN, int attempts);

    string BuildShortKey(string hexCommands, Guid loggerId);

    /// <summary>
    /// The V4.1 command type is used only when asked, and the default is false.
    /// </summary>
    string ResolveKey(string hexCommands, string nextDestinationSN, Guid loggerId, bool isV41Support = false);
}
