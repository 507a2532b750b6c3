/*
 * Maps programming-key operations onto the users provider. Creating a key and updating its state
 * are passed straight through. Saving or replacing a key turns its user list into separate assign
 * and unlink calls, which run concurrently.
 */
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Users;
using JaldaTra.Shared.ProgrammingKeys;

public class ProgrammingKeyUserService(IUsersProvider usersProvider) : IProgrammingKeyService
{
    public async Task CreateProgrammingKey(string softwareVersion, string hardwareVersion, Guid userId)
    {
        await usersProvider.UpdateMyProgrammingKeyVersions(softwareVersion, hardwareVersion, userId);
    }

    public async Task UpdateKeyState(ProgrammingKeyState state, Guid currentUserId)
    {
        await usersProvider.UpdateProgrammingKeyState(state, currentUserId);
    }

    public async Task ReplaceProgrammingKey(ProgrammingKey updatedKey, ProgrammingKey storedKey)
    {
        // Set differences by user id. For example, stored {A,B} and updated {B,C} give new [C] and
        // deleted [A].
        var newUsers = updatedKey.UserIds.Where(uid => !storedKey.UserIds.Contains(uid)).ToList();
        var deletedUsers = storedKey.UserIds.Where(uid => !updatedKey.UserIds.Contains(uid)).ToList();

        var tasks = new List<Task>();

        // Key fields are rewritten only when the label or serial number changed.
        if (storedKey.Label != updatedKey.Label || storedKey.SerialNumber != updatedKey.SerialNumber)
        {
            tasks.Add(usersProvider.UpdateProgrammingKey(updatedKey.Label, storedKey.IsActive,
                storedKey.HardwareVersion, storedKey.SoftwareVersion, updatedKey.Id));
        }
        tasks.AddRange(newUsers.Select(u => usersProvider.AssignProgrammingKeyToUser(updatedKey.Id, u)));
        tasks.AddRange(deletedUsers.Select(u => usersProvider.DeleteProgrammingKeyLinkFromUser(updatedKey.Id, u)));
        // All calls are already started here. If one fails, the await faults, but the others may
        // have already taken effect.
        await Task.WhenAll(tasks);
    }

    public async Task<Guid> SaveProgrammingKey(ProgrammingKey parameter)
    {
        // The key is always created active, and the returned id links its users.
        var programmingKey = await usersProvider.CreateProgrammingKey(parameter.Label, parameter.SerialNumber,
            true,
            parameter.HardwareVersion, parameter.SoftwareVersion);
        // An empty user list completes immediately.
        await Task.WhenAll(parameter.UserIds.Select(id => usersProvider.AssignProgrammingKeyToUser(programmingKey.Id, id)));
        return programmingKey.Id;
    }
}
