/*
 * Holds server pinning settings, a certificate public key string and a NetworkModulePinningMode.
 * Both are fixed at construction because the fields are readonly and exposed only through getters.
 */
using JaldaTra.Shared.NetworkModules;

namespace JaldaTra.Domain.NetworkModules
{
    public class ServerPinningSettingsDto
    {
        private readonly string _certificatePublicKey;
        private readonly NetworkModulePinningMode _pinningMode;

        /// <summary>
        /// Neither argument is checked, so a null key is stored as is.
        /// </summary>
        public ServerPinningSettingsDto(string certificatePublicKey, NetworkModulePinningMode pinningMode)
        {
            _certificatePublicKey = certificatePublicKey;
            _pinningMode = pinningMode;
        }

        public string CertificatePublicKey
        {
            get { return _certificatePublicKey; }
        }

        public NetworkModulePinningMode PinningMode
        {
            get { return _pinningMode; }
        }
    }
}
