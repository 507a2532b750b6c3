using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Create;

/// <summary>
/// Parâmetros de domínio para criação de fechadura do tipo Relé Eletromagnético.
/// </summary>
public sealed class RelayLockParameters
{
    public int ControlDuration { get; set; }

    public RelayInputControlMode ControlMode { get; set; }

    public bool CanBeOpenedRemotely { get; set; }

    /// <summary>
    /// Starts empty rather than null, so reading it before assignment never yields null.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    public string PlacementCode { get; set; } = string.Empty;

    public Guid PremiseId { get; set; }
}
