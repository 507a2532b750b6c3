using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Keys.Get;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal sealed class KeyProgrammer(
    KeyRecord state,
    IKeysProvider keysProvider) : IConnectionChecker
{
    /// <summary>
    /// Reads the key at most three times; only a Programmed reading waits two seconds and polls again.
    /// Always returns true, even with no key.
    /// </summary>
    public async Task<bool> CheckAsync(CancellationToken ct)
    {
        const int maxRetryCount = 3;

        if (state.Code == string.Empty)
            return true;

        var i = 0;
        while (i < maxRetryCount)
        {
            ct.ThrowIfCancellationRequested();

            try
            {
                var keyDto = await keysProvider.GetKey(state.Code);
                state.ProgrammingStatus = keyDto.ProgrammingState;

                if (state.ProgrammingStatus != KeyProgrammingState.Programmed)
                    break;

                await Task.Delay(2000, ct);
            }
            catch (IxneZoNotFoundException)
            {
                // A key that no longer exists ends polling without failing.
                break;
            }

            i++;
        }

        return true;
    }
}
