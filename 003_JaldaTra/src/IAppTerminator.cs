namespace JaldaTra;

public interface IAppTerminator
{
	void Reset();
}
