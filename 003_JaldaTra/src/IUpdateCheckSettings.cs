namespace JaldaTra;

public interface IUpdateCheckSettings
{
	bool IsUpdateCheckDisabled { get; }
}
