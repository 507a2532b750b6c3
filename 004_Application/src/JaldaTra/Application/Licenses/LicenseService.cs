/*
 * Reads license data through the injected provider and maps it to domain types, turning the
 * provider's license list into history entries and wrapping the customer system in a
 * LicenseContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Licenses;
using JaldaTra.Shared.Licenses;

namespace JaldaTra.Application.Licenses;

public sealed class LicenseService(ILicensesProvider licensesProvider) : IHistoryService
{
   public async Task<List<LicenseItem>> GetHistoryEntries()
   {
      var customerSystemWithLicenses = await licensesProvider.GetLicenses();
      // Each provider license becomes one entry in the same order, so an empty license list gives
      // an empty result.
      var result = customerSystemWithLicenses.Licenses.Select(_ => DtoMappings.ToLicense(_)).ToList();
      return result;
   }

   public async Task<LicenseContext> GetUserProfile()
   {
      try
      {
         // Both this call and the mapping below are inside the try, so an IxneZoRestException from
         // either returns the fallback.
         var customerSystem = await licensesProvider.GetCustomerSystem();

         return new LicenseContext(DtoMappings.ToCustomerSystem(customerSystem));
      }
      catch (IxneZoRestException)
      {
         // Any IxneZoRestException, not only a missing system, yields this inactive
         // placeholder instead of an error; other exceptions still propagate.
         return new LicenseContext(new CustomerSystem(string.Empty, "CUSTOMER_SYSTEM_NOT_FOUND_IN_LICENSE_SERVICE", DateTime.MaxValue, string.Empty, Status.INACTIVE, LicenseType.Unknown, Segment.Unknown));
      }
   }
}
