/*
 * Carries an online module's identity, name, codes and its nested network module, with no logic.
 */
namespace JaldaTra.Domain.NetworkModules.Readers;

public class ReaderOnlineModuleDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public ReaderNetworkModuleDto NetworkModule { get; set; }
    public string ProductCode { get; set; }
    public string SerialNumber { get; set; }
}
