/*
 * Narrows a customer-site list to the sites whose initial cloud token carries an admin role,
 * fetching one token per site concurrently, and routes authentication responses to the login
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Login.Common;

namespace dalbeNia.wpf.IxneZo.Login
{
    public partial class IxneZoLoginViewModel: LoginObservableValidatorBase
    {
        #region Variables

        #endregion

        #region Fields

        /// <summary>
        /// Pairs the site id with its access result so the filter can match results back to sites.
        /// </summary>
        private async Task<(Guid, bool)> ProcessTenantAccessAsync(CustomerSite cs)
        {
            try
            {
                var token = await AuthenticationProvider.GetInitialCloudToken(cs.CustomerSystemId, cs.Region); 
            
                return (cs.CustomerSystemId, _authorizationProvider.HasAnyAdminRole(token));
            }
            catch
            {
                // Any failure, including token retrieval, counts as no access, so one bad site
                // never faults the Task.WhenAll.
                return (cs.CustomerSystemId, false);
            }
        }

        #endregion 

        #region Functions

        /// <summary>
        /// Keeps the customer systems whose token carries an admin role, in their order.
        /// </summary>
        private async Task<List<CustomerSite>> FilterCustomerSystemsByLoginAccessAsync(List<CustomerSite> customerSystems)
        {
            var access = await Task.WhenAll(customerSystems.Select(ProcessTenantAccessAsync));

            // Matching is by id, so sites A and B with only A granted yield [A].
            return customerSystems.Where(cs => access.Any(a => a.Item1 == cs.CustomerSystemId && a.Item2)).ToList();
        }

        /// <summary>
        /// Uses async void to fit the event-handler signature.
        /// </summary>
        private async void HandleAuthenticationResponse(object? sender, AuthenticationResponseEventArgs args)
        {
            await HandleLoginOperations(args.GetResponse());
        }

        #endregion 
    }
}
