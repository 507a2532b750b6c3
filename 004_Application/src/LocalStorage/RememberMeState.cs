using JaldaTra.Application.CustomerSystem;

namespace JaldaTra.Application.LocalStorage
{
    /// <summary>
    /// The remembered sign-in settings in plain form, as Infrastructure's RememberMeStore loads them
    /// from and saves them to <see cref="RememberMeEncryptedData"/>.
    /// </summary>
    public class RememberMeState
    {
        public bool RememberMe { get; set; }
        public bool SsoLogin { get; set; }
        public bool HasDismissedHelpBanner { get; set; }
        public string UserName { get; set; } = string.Empty;
        public string Region { get; set; } = string.Empty;
        public string LanguageCode { get; set; } = string.Empty;
        public Dictionary<CognitoEnvironment, Guid> UserGuids { get; set; } = new();
    }
}
