/*
 * Sends the source context's repository values to the users provider when changes exist, then
 * waits a second; a nested helper matches blocklist keys by account guid.
 */
using System;
using System.Threading.Tasks;

public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    private sealed partial class InviteState
    {
        /// <summary>
        /// Only the guid parts are compared.
        /// </summary>
        internal bool MatchesId(BlocklistKey key)
        {
            return key.KeyGuid.Equals(Account.KeyGuid);
        }
    }

    private async Task SaveChangesAsync(InvitationContext source, InvitationContext target)
    {
        // Nothing is saved without pending changes, a repository or a target.
        if (!hasChanges || source.GetRepository() == null || target == null)
        {
            return;
        }

        // GetPreferredLanguage() must be non-null, since LanguageCode is read from it.
        await UsersProvider.UpdateUser(
            source.GetRepository().GetIdentifier(),
            source.GetRepository().GetReference(),
            source.GetRepository().GetCity(),
            source.GetRepository().GetDescription(),
            source.GetRepository().GetStreet(),
            source.GetRepository().GetPreferredLanguage().LanguageCode,
            source.GetRepository().GetTitle(),
            source.GetRepository().GetName(),
            source.GetRepository().GetExpiresAt(),
            source.GetRepository().GetEmail(),
            source.GetRepository().GetPhone());

        // Each completed save holds the returned task for one extra second.
        await Task.Delay(TimeSpan.FromSeconds(1L));
    }
}
