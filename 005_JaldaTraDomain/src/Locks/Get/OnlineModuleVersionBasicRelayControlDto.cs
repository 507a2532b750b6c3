/*
 * Carries an online module version's basic relay control settings as plain properties: two mode
 * values, three integer durations, and creation and modification stamps, with no validation.
 */
using System;
using JaldaTra.Shared.Locks;
namespace JaldaTra.Domain.Locks.Get;
public class OnlineModuleVersionBasicRelayControlDto
{
   public RelayControlMode ControlMode { get; set; }
   public DateTime CreatedAt { get; set; }
   public Guid CreatedBy { get; set; }
   public ExternalRelayConnectionMode ExternalRelayConnectionMode { get; set; }
   /// <summary>
   /// Integer durations have no range check, so zero or negative values pass through unchanged.
   /// </summary>
   public int ExternalRelayControlDurationSeconds { get; set; }
   public Guid Id { get; set; }
   public int K1RelayControlDurationSeconds { get; set; }
   public int K2RelayControlDurationSeconds { get; set; }
   public DateTime ModifiedAt { get; set; }
   public Guid ModifiedBy { get; set; }
}
