/*
 * Applies edits for accessories, lock system admins, lock groups, locks, transponders and time
 * sectors to the product data owned by a ProdFilesManager. Each method changes the in-memory Data
 * collections and then awaits the manager's SaveChangesAsync to persist them. Access parameters
 * are held as arrays, so edits copy them to a list, change it and assign a new array back. Lookups
 * compare stored string global ids with Guid.ToString(), and a missing item raises
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.IO.Compression;
using System.Threading.Tasks;
using JaldaTra.Domain.Projects.Configurations;
using JaldaTra.Domain.Projects.Generations;
using JaldaTra.Domain.Projects.LockGroups;
using JaldaTra.Domain.Projects.LockSystems;
using JaldaTra.Domain.Projects.Locks;
using JaldaTra.Domain.Projects.Transponders;
using JaldaTra.Domain.Users;
using JaldaTra.Infrastructure.Model.DataProduction;
using JaldaTra.Domain.Associations.Get;
using JaldaTra.Domain.Projects.Models;
using System.Runtime.CompilerServices;
using JaldaTra.Domain.Projects.Accessories;
using Microsoft.Win32;

namespace JaldaTra.Infrastructure.Model;

public class ElementsDataProductModelWrapper : JaldaTra.Domain.Projects.Models.IElementsDataProductRepository, IElementsDataProductTransactionRepository
{
    private readonly ProdFilesManager prodFilesManager;

    public ElementsDataProductModelWrapper() : this(null)
    {
    }

    public ElementsDataProductModelWrapper(ProdFilesManager manager)
    {
        prodFilesManager = manager;
    }

    /// <summary>
    /// Read through the manager on every access, so each method works on whatever model the manager
    /// currently holds.
    /// </summary>
    public ElementsDataProductModel Data => prodFilesManager.Data;

    public async Task AddNewAccessoryAsync(string accessoryGroupGlobalId, string accessoryName)
    {
        var accessory = new AccessoryDetails(Guid.NewGuid(), accessoryName);

        Data.Accessories.Add(accessory);
        await prodFilesManager.SaveChangesAsync();
    }

    public async Task AddLockSystemAdminForLocksAsync(Guid adminGlobalId, IList<ProdLock> locks)
    {
        // Builds an accessory-card admin entry with fixed version "002" and short name "Acc",
        // mapping each given lock through LockSystemLockMapper.Map.
        var lockSystemAdmin = new LockSystemAdmin
        {
            AdminType = LockSystemAdminType.AccessoryCard,
            GlobalId = adminGlobalId.ToString(),
            LockSystemVersion = "002",
            Locks = locks.Select(LockSystemLockMapper.Map).ToArray(),
            ShortName = "Acc",
        };

        Data.LockSystemInfo.LockSystemAdmins.Add(lockSystemAdmin);
        await prodFilesManager.SaveChangesAsync();
    }

    public async Task AddNewLinkedLockGroupAsync(string name, string lockGlobalId)
    {
        // The group refers to the first admin of type Lock, or to null when there is none.
        // SydetoId is -1, as in AddNewLockGroupAsync and AddNewTransponderAsync, and the group is
        // flagged as linked, holding the single given lock.
        var newLockGroup = new ProdLockGroup
        {
            GlobalId = Guid.NewGuid(),
            Name = name,
            LockSystemAdminRef = Data.LockSystemInfo.LockSystemAdmins.FirstOrDefault(x => x.AdminType == LockSystemAdminType.Lock)?.GlobalId,
            SydetoId = -1,
            IsLinkedGroup = true,
            Locks = new[] { new ProdLockId { GlobalId = lockGlobalId } }
        };

        Data.LockGroups.Add(newLockGroup);

        await prodFilesManager.SaveChangesAsync();
    }

    public async Task AddNewLockGroupAsync(string name, IList<ProdLock> locks)
    {
        // Same as the linked variant, but not flagged as linked, and it holds one id reference for
        // each given lock; an empty list gives a group without locks.
        var newLockGroup = new ProdLockGroup
        {
            GlobalId = Guid.NewGuid(),
            Name = name,
            LockSystemAdminRef = Data.LockSystemInfo.LockSystemAdmins.FirstOrDefault(x => x.AdminType == LockSystemAdminType.Lock)?.GlobalId,
            SydetoId = -1,
            Locks = locks.Select(x => new ProdLockId { GlobalId = x.GlobalId }).ToArray()
        };

        Data.LockGroups.Add(newLockGroup);

        await prodFilesManager.SaveChangesAsync();
    }

    public async Task AddNewLockAsync(Guid? globalId, AddLockModel addedLock, AddingTransponderRequest newTransponderModel)
    {
        // A blank LockSystemId is replaced by a new Guid string. The same id goes into the lock
        // and into the transponder's access parameter.
        var lockSystemId = string.IsNullOrWhiteSpace(addedLock.LockSystemId) ? Guid.NewGuid().ToString() : addedLock.LockSystemId;

        var newLock = new ProdLock(lockSystemId, addedLock.LockNumber, addedLock.Description, addedLock.Parameters);

        Data.Locks.Add(newLock);

        ProdTransponder prodTransponder;

        // With a global id, access to the new lock is added to that existing transponder; without
        // one, a new transponder is built from newTransponderModel.
        if (globalId.HasValue)
        {
            prodTransponder = Data.Transponders.FirstOrDefault(x => x.GlobalId == globalId.Value.ToString());
            if (prodTransponder == null)
            {
                throw new InvalidOperationException("Transponder not found by Global Id");
            }

            var accPara = prodTransponder.AccessParameters.ToList();
            // When the time sector has a value, its Value() is stored as text; otherwise an empty
            // string is stored. This parameter is built without the fourth argument that the
            // new-transponder branch passes.
            accPara.Add(new ProdTAccessParameter(lockSystemId, newLock.GlobalId, ((long?)addedLock.TimeSectorId).HasValue ? addedLock.TimeSectorId.Value().ToString() : ""));
            prodTransponder.AccessParameters = accPara.ToArray();
        }
        else
        {
            // The counter is incremented before use, so the new transponder takes the next number;
            // for example, a counter of 41 becomes 42 and the transponder's Counter is 42.
            Data.CompanySettings.TransponderCounter++;

            prodTransponder = new ProdTransponder
            {
                GlobalId = Guid.NewGuid().ToString(),
                Counter = Data.CompanySettings.TransponderCounter,
                Name = newTransponderModel.Name,
                SerialNumber = newTransponderModel.SerialNumber,
                LongSerialNumber = newTransponderModel.LongSerialNumber,
                EmblemAdvanced = newTransponderModel.EmblemAdvanced,
                EmblemBusiness = newTransponderModel.EmblemBusiness,
                EmblemBasic = newTransponderModel.EmblemBasic,
                EmblemOther = newTransponderModel.EmblemOther,
                TransponderType = newTransponderModel.TransponderType,
                Status = newTransponderModel.IsBattery ? TransponderStatus.Battery : TransponderStatus.Normal,
                AccessParameters = new[]
                {
                    new ProdTAccessParameter(
                        lockSystemId,
                        newLock.GlobalId,
                        ((long?)addedLock.TimeSectorId).HasValue ? addedLock.TimeSectorId.Value().ToString() : "",
                        0x10)
                }
            };

            Data.Transponders.Add(prodTransponder);
        }

        await prodFilesManager.SaveChangesAsync();
    }

    public async Task AddNewTransponderAsync(AddingTransponderRequest newTransponderModel)
    {
        // A caller-supplied GlobalId is rejected; the id is always generated here.
        if (newTransponderModel.GlobalId is not null)
        {
            throw new ArgumentException("GlobalId must be null for new Transponders.");
        }

        Data.CompanySettings.TransponderCounter++;

        // The transponder starts with no access parameters; AddNewLockAsync can add them later
        // when given this transponder's id.
        var prodTransponder = new ProdTransponder
        {
            SydetoId = -1,
            GlobalId = Guid.NewGuid().ToString(),
            Counter = Data.CompanySettings.TransponderCounter,
            Name = newTransponderModel.Name,
            SerialNumber = newTransponderModel.SerialNumber,
            LongSerialNumber = newTransponderModel.LongSerialNumber,
            EmblemAdvanced = newTransponderModel.EmblemAdvanced,
            EmblemBusiness = newTransponderModel.EmblemBusiness,
            EmblemBasic = newTransponderModel.EmblemBasic,
            EmblemOther = newTransponderModel.EmblemOther,
            TransponderType = newTransponderModel.TransponderType,
            Status = newTransponderModel.IsBattery ? TransponderStatus.Battery : TransponderStatus.Normal,
            AccessParameters = new ProdTAccessParameter[] { }
        };

        Data.Transponders.Add(prodTransponder);

        await prodFilesManager.SaveChangesAsync();
    }

    public async Task RemoveAccessibilityParameterAsync(Guid lockSystemGlobalId, Guid? transponderGlobalId, Guid? lockGlobalId)
    {
        // Fails when no admin has this id, even though only the id itself is used afterwards.
        var lockSystem = Data.LockSystemInfo.LockSystemAdmins.FirstOrDefault(x => x.GlobalId == lockSystemGlobalId.ToString()) ?? throw new InvalidOperationException("Lock System not found");
        // When both ids are given, the transponder id takes precedence.
        if (transponderGlobalId.HasValue)
        {
            var transponder = Data.Transponders.FirstOrDefault(x => x.GlobalId == transponderGlobalId.Value.ToString()) ?? throw new InvalidOperationException("Transponder not found");

            var accPara = transponder.AccessParameters.ToList();
            // Removes every access parameter whose LockId equals the lock system id; finding none
            // is not an error.
            accPara.RemoveAll(x => x.LockId == lockSystemGlobalId.ToString());
            transponder.AccessParameters = accPara.ToArray();
        }
        else if (lockGlobalId.HasValue)
        {
            var lockData = Data.Locks.FirstOrDefault(x => x.GlobalId == lockGlobalId.ToString()) ?? throw new InvalidOperationException("Lock not found");
        }
        else
        {
            throw new InvalidOperationException("Both Transponder and Lock Global Id is null");
        }

        await prodFilesManager.SaveChangesAsync();
    }

    public async Task RemoveTimeSectorAsync(Guid lockSystemGlobalId, Guid transponderGlobalId)
    {
        var transponder = Data.Transponders.FirstOrDefault(x => x.GlobalId == transponderGlobalId.ToString()) ?? throw new InvalidOperationException("Transponder not found");

        var accPara = transponder.AccessParameters.ToList();
        // Only the first parameter for this lock system is replaced.
        var accessParameter = accPara.FirstOrDefault(x => x.LockId == lockSystemGlobalId.ToString()) ?? throw new InvalidOperationException("Access Parameter not found");

        // The matching parameter is replaced by a new one with an empty time sector and flag 0x16;
        // the replacement moves to the end of the array.
        var newAccessParameter = new ProdTAccessParameter(accessParameter.LockId, accessParameter.AccessPointId, string.Empty, 0x16);
        accPara.Remove(accessParameter);
        accPara.Add(newAccessParameter);
        transponder.AccessParameters = accPara.ToArray();

        await prodFilesManager.SaveChangesAsync();
    }

    public async Task UpdateTimeSectorAsync(Guid lockSystemGlobalId, Guid? transponderGlobalId, Guid? lockGlobalId, TimeSector timeSector)
    {
        // With a transponder id, that transponder's parameter for the lock system is rewritten;
        // otherwise, with a lock id, the lock's own parameters are changed. The transponder id
        // wins when both are given.
        if (transponderGlobalId.HasValue)
        {
            var transponder = Data.Transponders.FirstOrDefault(x => x.GlobalId == transponderGlobalId.ToString()) ?? throw new InvalidOperationException("Transponder not found");
            var accPara = transponder.AccessParameters.ToList();
            var accessParameter = accPara.FirstOrDefault(x => x.LockId == lockSystemGlobalId.ToString()) ?? throw new InvalidOperationException("Access Parameter not found");

            // Same replacement as in RemoveTimeSectorAsync, but it stores the sector's Value() as
            // text.
            var newAccessParameter = new ProdTAccessParameter(accessParameter.LockId, accessParameter.AccessPointId, timeSector.Value().ToString(), 0x16);
            accPara.Remove(accessParameter);
            accPara.Add(newAccessParameter);
            transponder.AccessParameters = accPara.ToArray();

            await prodFilesManager.SaveChangesAsync();
        }
        else if (lockGlobalId.HasValue)
        {
            var lockData = Data.Locks.FirstOrDefault(x => x.GlobalId == lockGlobalId.ToString()) ?? throw new InvalidOperationException("Lock not found");
            var parameters = lockData.Parameters.ToList();
            // All category 6 entries are dropped before one new category 6 entry with the sector
            // value is appended, so the lock ends with exactly one.
            parameters.RemoveAll(x => x.Category == 6);
            parameters.Add(new ProdLockAccessParameter(timeSector.Value()) { Category = 6 });
            lockData.Parameters = parameters.ToArray();

            await prodFilesManager.SaveChangesAsync();
        }
        else
        {
            throw new InvalidOperationException("Both Transponder and Lock Global Id is null");
        }
    }
}
