/*
 * Asynchronous writes for programming keys: create from application id and serial, change state,
 * replace one key with another, and save returning a Guid.
 */
using JaldaTra.Application.Programming;
using JaldaTra.Shared.ProgrammingKeys;

public interface IProgrammingKeyService
{
    Task CreateProgrammingKey(string applicationId, string serialNumber, Guid persistedEntityId);

    Task UpdateKeyState(ProgrammingKeyState state, Guid programmingKeyId);

    Task ReplaceProgrammingKey(ProgrammingKey currentKey, ProgrammingKey previousKey);

    Task<Guid> SaveProgrammingKey(ProgrammingKey programmingKey);
}
