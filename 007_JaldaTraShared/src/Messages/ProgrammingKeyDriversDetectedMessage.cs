/*
 * Carries no data; the message type alone is the signal.
 */
namespace JaldaTra.Shared.Messages;

public sealed class ProgrammingKeyDriversDetectedMessage
{
}
