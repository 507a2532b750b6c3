/*
 * Holds one string, the result of a programming operation, with no logic of its own.
 */
namespace JaldaTra.Domain.Programming
{
    public class ProgrammingResultDto
    {
        public string Result { get; set; }
    }
}
