/*
 * Pairs a module identifier, empty by default, with its pinning mode.
 */
using JaldaTra.Shared.NetworkModules;

public class ModuleIdentity
{
    public string Identifier { get; set; } = string.Empty;

    public NetworkModulePinningMode PinningMode { get; set; }
}
