/*
 * Runs a programming session for a key through three overridden steps. BeginAsync marks the key as
 * programming started and keeps the provider's response, and RunCoreAsync does nothing unless that
 * response was stored. When the context is disabled, the run sets only a retry count. Otherwise it
 * builds a label from a soft secret and a fresh id, then stores two secrets. ReleaseAsync marks
 * the key programmed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.ProgrammingKeys.Update;
using JaldaTra.Domain.Secrets.Get;
using JaldaTra.Domain.Users;
using JaldaTra.Shared.ProgrammingKeys;

internal sealed class ProgrammingKeyService : CacheSessionBase
{
	private IUsersProvider _usersProvider;
	private GuidFactory _guidFactory;
	/// <summary>
	/// Set only in BeginAsync, and its packet value feeds both branches of the run step.
	/// </summary>
	private UpdateProgrammingKeyStateResponseDto? _updateState;

	public ProgrammingKeyService(
		ProgrammingRequest storeEntry,
		IDeviceSession appContext,
		IUsersProvider usersProvider,
		GuidFactory guidFactory,
		IClientEvents eventSource)
		: base(storeEntry, appContext, eventSource)
	{
		_usersProvider = usersProvider;
		_guidFactory = guidFactory;
	}

	protected override async Task BeginAsync(CancellationToken token)
	{
		Reset().OnLockConnected(Context());
		_updateState = await _usersProvider.UpdateProgrammingKeyState(ProgrammingKeyState.ProgrammingStarted, Context().Key.Id);
	}

	protected override async Task RunCoreAsync(CancellationToken token)
	{
		if (_updateState == null)
		{
			return;
		}

		if (!Context().IsEnabled)
		{
			token.ThrowIfCancellationRequested();
			// No secrets are created on this path.
			Settings().SetRetryCount(_updateState.PacketValue);
		}
		else
		{
			token.ThrowIfCancellationRequested();
			GetSecretResponse secret = await _usersProvider.GetSecret(SecretType.SoftSecret);
			Guid guid = _guidFactory.l6();
			// The decoded string is stripped from the GUID's text to form the label id.
			string id = guid.ToString().Replace(EnabledGate.DecodeString("", 13, "YZIWD4U4FNN0KDCTX3PMXQVA9PREM8GZIGHK1L21SGGQIA9R7XTHO0"), "");
			token.ThrowIfCancellationRequested();
			var request = (SecretRequest)Settings().CreateLabel(secret.Value, id, _updateState.PacketValue);
			token.ThrowIfCancellationRequested();
			// Awaited in sequence, so a failure here leaves no RDL secret created.
			await _usersProvider.CreateSecret(SecretType.RDO, request.FirstId);
			await _usersProvider.CreateSecret(SecretType.RDL, request.SecondId);
		}
	}

	protected override async Task ReleaseAsync()
	{
		// No condition guards this, so the key is marked programmed whichever branch ran.
		await _usersProvider.UpdateProgrammingKeyState(ProgrammingKeyState.Programmed, Context().Key.Id);
	}
}
