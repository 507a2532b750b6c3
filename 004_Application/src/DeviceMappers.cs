/*
 * Converts device data from transfer objects into display-side values. Two extension methods build
 * LockDescriptor and EligibleDevice from the header and eligible-device DTOs. Each copies the
 * premise id and name out of the nested Premise and derives the opening-button flag from the
 * product code through one shared private check. ToDisplayState folds a device status and a work
 * type into one display state, and ToProductCodeText turns a product-code enum value into its
 * printed form. None of the methods hold state, so they can be called in any order.
 */
using System;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.OnlineDevices;

public static class DeviceMappers
{
    /// <summary>
    /// Reads dto.Premise.Id and dto.Premise.Name directly, so the DTO must carry a Premise. The
    /// final flag is true only for N501 and N502 product codes.
    /// </summary>
    public static LockDescriptor ToDeviceHeader(this DeviceHeaderDto dto)
    {
        return new LockDescriptor(
            dto.Id,
            dto.Name,
            dto.PlacementCode,
            dto.SerialNumber,
            dto.Premise.Id,
            dto.Premise.Name,
            dto.Type,
            dto.ProductCode,
            IsOpeningButtonApplicable(dto.ProductCode));
    }

    /// <summary>
    /// Same mapping as ToDeviceHeader, with the DTO's AuditTrailId passed first.
    /// </summary>
    public static EligibleDevice ToEligibleDevice(this EligibleDeviceDto dto)
    {
        return new EligibleDevice(
            dto.AuditTrailId,
            dto.Id,
            dto.Name,
            dto.PlacementCode,
            dto.SerialNumber,
            dto.Premise.Id,
            dto.Premise.Name,
            dto.Type,
            dto.ProductCode,
            IsOpeningButtonApplicable(dto.ProductCode));
    }

    /// <summary>
    /// Planned is the only status that distinguishes every work type. The later stages only ask
    /// whether the work type is Clear, so Utilize at PacketCreated gives ProgrammingPrepared.
    /// Programmed ignores the work type, and any status outside the five listed throws
    /// ArgumentException.
    /// </summary>
    public static DisplayDeviceState ToDisplayState(DeviceStatus status, WorkType workType)
    {
        return status switch
        {
            DeviceStatus.Planned => workType switch
            {
                WorkType.Program => DisplayDeviceState.Draft,
                WorkType.Utilize => DisplayDeviceState.ChangesPlanned,
                WorkType.Clear => DisplayDeviceState.ClearingPlanned,
                _ => throw new ArgumentOutOfRangeException(nameof(workType), workType, null)
            },
            DeviceStatus.PacketCreated => workType == WorkType.Clear
                ? DisplayDeviceState.ClearingPrepared
                : DisplayDeviceState.ProgrammingPrepared,
            DeviceStatus.PacketRetrieved => workType == WorkType.Clear
                ? DisplayDeviceState.ClearingPending
                : DisplayDeviceState.ProgrammingPending,
            DeviceStatus.ProgrammingStarted => workType == WorkType.Clear
                ? DisplayDeviceState.ClearingIncomplete
                : DisplayDeviceState.ProgrammingIncomplete,
            DeviceStatus.Programmed => DisplayDeviceState.Programmed,
            _ => throw new ArgumentException($"Combination unknown, DeviceStatus: {status}, WorkType: {workType}"),
        };
    }

    public static string ToProductCodeText(this OnlineDeviceProductCode code)
    {
        // Underscores in enum names become dots in the text, so N510_100 gives "N510.100".
        // Unlisted values give SharedStrings.Unknown.
        return code switch
        {
            OnlineDeviceProductCode.N500 => "N500",
            OnlineDeviceProductCode.N501 => "N501",
            OnlineDeviceProductCode.N502 => "N502",
            OnlineDeviceProductCode.N504 => "N504",
            OnlineDeviceProductCode.N505 => "N505",
            OnlineDeviceProductCode.N506 => "N506",
            OnlineDeviceProductCode.N507 => "N507",
            OnlineDeviceProductCode.N510_100 => "N510.100",
            OnlineDeviceProductCode.N510_110 => "N510.110",
            OnlineDeviceProductCode.N510_200 => "N510.200",
            OnlineDeviceProductCode.N510_220 => "N510.220",
            _ => SharedStrings.Unknown
        };
    }

    private static bool IsOpeningButtonApplicable(string productCode)
    {
        // Lowercasing makes the match case-insensitive, so "N502" yields true. A null code falls
        // to the default arm and returns false.
        return productCode?.ToLower() switch
        {
            "n501" => true,
            "n502" => true,
            _ => false
        };
    }
}
