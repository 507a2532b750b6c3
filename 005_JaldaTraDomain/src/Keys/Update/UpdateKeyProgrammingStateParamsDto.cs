/*
 * Carries the single programming state value to apply when updating a key.
 */
using JaldaTra.Shared.Keys;

namespace JaldaTra.Domain.Keys.Update;

public class UpdateKeyProgrammingStateParamsDto
{
    public KeyProgrammingState ProgrammingState { get; set; }
}
