/*
 * Settable container for remembered login state: remember-me and single sign-on flags, language,
 * help-banner dismissal, earlier customer-system choices as one string, and encrypted region and
 * user name.
 */
namespace JaldaTra.Application.LocalStorage
{
    public class RememberMeEncryptedData
    {
        public bool RememberMe { get; set; }
        public bool SsoLogin { get; set; }
        public string EncryptedRegion { get; set; }
        public string EncryptedUserName { get; set; }
        public string LanguageCode { get; set; }
        public bool HasDismissedHelpBanner { get; set; }
        public string PreviouslySelectedCustomerSystems { get; set; }
    }
}
