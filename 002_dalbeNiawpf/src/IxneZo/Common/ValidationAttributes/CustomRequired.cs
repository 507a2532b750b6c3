/*
 * A RequiredAttribute whose error text can come from the CommonStrings resources by key, in the
 * current UI culture. Before looking it up, it asks the static dispatcher helper and localization
 * service to refresh the culture. Both statics are shared by every instance, and each step that
 * uses them is skipped while they are unset.
 */
using dalbeNia.wpf.Common;
using System.ComponentModel.DataAnnotations;
using System.Resources;
using System.Windows;
using System.Windows.Threading;

namespace dalbeNia.wpf.IxneZo.Common.ValidationAttributes
{
    public class CustomRequired : RequiredAttribute
    {
        private string _localizedErrorMessageKey;

        public CustomRequired(string localizedErrorMessageKey = null)
        {
            _localizedErrorMessageKey = localizedErrorMessageKey;
        }

        /// <summary>
        /// The same key as the constructor argument, for callers that name it.
        /// </summary>
        public string ValidationMessageKey
        {
            get => _localizedErrorMessageKey;
            set => _localizedErrorMessageKey = value;
        }
        public static ILocalizationService LocalizationService { get; set; }
        public static IDispatcherHelper DispatcherHelper { get; set; }
        public override string FormatErrorMessage(string name)
        {
            if (DispatcherHelper is not null)
            {
                // The refresh goes through Application.Current's dispatcher, so an application
                // object must exist whenever DispatcherHelper is set.
                DispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
                {
                    LocalizationService?.RefreshCulture();
                });
            }
            var resourceManager = new ResourceManager("dalbeNia.wpf.IxneZo.Common.CommonStrings", typeof(CommonStrings).Assembly);
            if (_localizedErrorMessageKey != null)
            {
                var localizedErrorMessage = resourceManager.GetString(_localizedErrorMessageKey, System.Threading.Thread.CurrentThread.CurrentUICulture);
                // A key that is missing from the resources gives an empty message, not null.
                return localizedErrorMessage ?? string.Empty;
            }
            // Without a key, the base RequiredAttribute formatting is used.
            return base.FormatErrorMessage(name);
        }
    }
}
