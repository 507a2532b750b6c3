namespace JaldaTra;

public interface IVelopackOperationRetriever
{
	void Retrieve();
}
