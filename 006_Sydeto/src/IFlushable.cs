/// <summary>
/// Implementers must supply Flush; the interface declares no other member.
/// </summary>
public interface IFlushable
{
    void Flush();
}
