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
		// Registration runs only when g() is zero; otherwise the entry is left untouched and the
		// check still returns true.
		if (entry.c().g() == 0)
		{
			JaldaTra.Application.Programming.ProgrammingKey programmingKey = new JaldaTra.Application.Programming.ProgrammingKey(
				entry.c().Id,
				entry.c().h(),
				entry.b() ? appContext.ja() : appContext.jf(),
				entry.b() ? appContext.jb() : appContext.jc(),
				entry.b() ? appContext.je() : appContext.jd(),
				entry.c().d(),
				entry.c().c(),
				entry.c().b(),
				entry.c().a());
			// If o2 throws, the identifier and both settings updates below are skipped, leaving
			// the entry unchanged.
			entry.a(await keyLinks.SaveProgrammingKey(programmingKey));
			entry.c().a(appContext.jf());
			entry.c().a(appContext.jg());
		}
		return true;
	}
}
