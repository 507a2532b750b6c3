internal sealed class KeyRegistrationJob : IConnectionChecker
{
	private ProgrammingRequest entry;

	private IDeviceSession appContext;

	private IProgrammingKeyService keyLinks;

	public KeyRegistrationJob(ProgrammingRequest entry, IDeviceSession appContext, IProgrammingKeyService keyLinks)
	{
		this.entry = entry;
		this.appContext = appContext;
		this.keyLinks = keyLinks;
	}

	public async global::System.Threading.Tasks.Task<bool> CheckAsync(global::System.Threading.CancellationToken cancellationToken)
	{
		// Registration runs only when the key's serial number is zero; otherwise the entry is left
		// untouched and the check still returns true.
		if (entry.Key.SerialNumber == 0)
		{
			JaldaTra.Application.Programming.ProgrammingKey programmingKey = new JaldaTra.Application.Programming.ProgrammingKey(
				entry.Key.Id,
				entry.Key.State,
				entry.IsEnabled ? appContext.GetConnectedKeyId() : appContext.GetKeyIdOrDefault(),
				entry.IsEnabled ? appContext.GetKeySerial() : appContext.GetDeviceIdText(),
				entry.IsEnabled ? appContext.GetProgrammingKeyName() : appContext.GetNextIdText(),
				entry.Key.Label,
				entry.Key.IsActive,
				entry.Key.UserIds,
				entry.Key.HasRestrictedUsers);
			// If SaveProgrammingKey throws, the identifier and both settings updates below are
			// skipped, leaving the entry unchanged.
			entry.Id = await keyLinks.SaveProgrammingKey(programmingKey);
			entry.Key.SerialNumber = appContext.GetKeyIdOrDefault();
			entry.Key.Label = appContext.GetKeyLabel();
		}
		return true;
	}
}
