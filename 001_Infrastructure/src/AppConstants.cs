/// <summary>
/// The pipe-name prefix is a hidden constant that the code does not hold, so it is left empty and
/// the pipe is named by the build hash alone.
/// </summary>
internal static class AppConstants
{
    public const string IPC_PIPE_PREFIX = "";
}
