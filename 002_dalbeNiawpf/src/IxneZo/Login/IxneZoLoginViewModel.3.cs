using System;
using System.Net.Http;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Core.Dialogs;
using dalbeNia.wpf.Core.RegionManagerSettings;
using dalbeNia.wpf.Core.StatusBar;
using dalbeNia.wpf.DataContext;
using dalbeNia.wpf.Domain.RegionService;
using dalbeNia.wpf.IxneZo.Login.Common;
using dalbeNia.wpf.Service;
using JaldaTra.Application.Error;
using JaldaTra.Application.Localisation;
using JaldaTra.Application.RabbitMq.Interface;
using JaldaTra.Application.Service;
using JaldaTra.Domain.EventArgs.Account;
using JaldaTra.Domain.Exceptions;
using JaldaTra.Domain.Interfaces.Logging;
using JaldaTra.Domain.Models.Authentication;
using JaldaTra.Domain.Models.Enums.Authentication;
using JaldaTra.Domain.Models.Enums.Region;
using JaldaTra.Domain.Models.Region;
using JaldaTra.Presentation.Language;
using JaldaTra.Presentation.Windows;
using MessageSeverity = JaldaTra.Presentation.Windows.MessageSeverity;

namespace dalbeNia.wpf.IxneZo.Login
{
    public partial class IxneZoLoginViewModel: LoginObservableValidatorBase
    {
        #region Variables

        #endregion

        #region Fields

        /// <summary>
        /// Pairs the tenant id with its access result so each outcome can be matched back to its
        /// tenant.
        /// </summary>
        private async Task<(Guid, bool)> ProcessTenantAccessAsync(TenantSettings cs)
        {
            try
            {
                var token = await AuthenticationProvider.GetInitialCloudToken(cs.Id, cs.Uri); 
            
                return (cs.Id, _authorizationProvider.ValidateAuthorisationOfToken(token));
            }
            catch
            {
                // Any failure, whether fetching the token or validating it, denies only this
                // tenant and yields false instead of an exception.
                return (cs.Id, false);
            }
        }

        #endregion 

        #region Functions

        /// <summary>
        /// async void because event handler delegates return void; the raiser does not wait for the
        /// login steps to finish.
        /// </summary>
        private async void HandleAuthenticationResponse(object? sender, AuthenticationResponseEventArgs args)
        {
            await HandleLoginOperations(args.GetResponse());
        }

        #endregion 
    }
}
