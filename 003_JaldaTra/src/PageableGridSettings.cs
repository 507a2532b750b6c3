namespace JaldaTra;

public sealed class PageableGridSettings
{
	public string? LanguageCultureCode { get; set; }
}
