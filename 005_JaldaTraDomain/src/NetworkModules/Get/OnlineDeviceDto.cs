/*
 * Carries one online device's identity, premise, product code, status and diagnostics request and
 * state as a plain settable data object with no behavior.
 */
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;
using System;

namespace JaldaTra.Domain.NetworkModules.Get;

public class OnlineDeviceDto
{
	public Guid Id { get; set; }

	public DateTime? LastConnectionDate { get; set; }

	/// <summary>
	/// These default! initializers leave the references null until they are assigned and only
	/// silence nullable warnings.
	/// </summary>
	public string Name { get; set; } = default!;

	public PremiseDto Premise { get; set; } = default!;

	public OnlineDeviceProductCode ProductCode { get; set; }

	public string SerialNumber { get; set; } = default!;

	public OnlineDeviceStatus Status { get; set; }

	public OnlineDeviceType Type { get; set; }

	public DiagnosticsRequestDto DiagnosticsRequest { get; set; } = default!;

	public DiagnosticsState DiagnosticsStatus { get; set; }
}
