/*
 * Carries a relay lock update whose values are set once through the constructor and are read-only
 * afterwards because every setter is private.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Update;

public class UpdateRelayLockDto
{
	public UpdateRelayLockDto(List<AccessType> accessType, int controlDuration, RelayMode controlMode, string name, string placementCode, Guid premiseId)
	{
		// The caller's list is stored as passed, not copied, so later changes to that list show
		// through AccessTypes, and a null argument stays null.
		AccessTypes = accessType;
		ControlDuration = controlDuration;
		ControlMode = controlMode;
		Name = name;
		PlacementCode = placementCode;
		PremiseId = premiseId;
	}

	public List<AccessType> AccessTypes { get; private set; }
	public int ControlDuration { get; private set; }
	public RelayMode ControlMode { get; private set; }
	public string Name { get; private set; }
	public string PlacementCode { get; private set; }
	public Guid PremiseId { get; private set; }
}
