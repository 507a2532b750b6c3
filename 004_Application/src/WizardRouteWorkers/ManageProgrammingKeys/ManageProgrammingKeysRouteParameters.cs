using JaldaTra.Application.Programming;

namespace JaldaTra.Application.WizardRouteWorkers.ManageProgrammingKeys;

/// <summary>
/// The programming keys as the programming-key wizard hands them to ManageProgrammingKeysWorker:
/// the keys known before, those added, deleted, updated (to be programmed again), those to be
/// reprogrammed, and the users the keys can belong to. Written for the first commit's callers,
/// which use it but did not declare it.
/// </summary>
public record ManageProgrammingKeysRouteParameters(
    List<ProgrammingKey> ExistingProgrammingKeys,
    List<ProgrammingKey> AddedProgrammingKeys,
    List<ProgrammingKey> DeletedProgrammingKeys,
    List<ProgrammingKey> UpdatedProgrammingKeys,
    List<ProgrammingKey> ReprogrammingProgrammingKeys,
    List<ProgrammingTarget> ProgrammingKeyUsers);
