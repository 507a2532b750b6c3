using dalbeNia.wpf.IxneZo.Login.Common;
using Language = JaldaTra.Application.Common.Language;

namespace dalbeNia.wpf.IxneZo.Login;

public partial class IxneZoLoginViewModel : LoginObservableValidatorBase
{
    /// <summary>
    ///     This is the whole logic of language based filtering
    /// </summary>
    partial void OnSelectedLanguageChanged(Language value)
    {
        // Replaces any earlier filter, so only the newly picked language stays hidden.
        AvailableLanguagesCollectionView.Filter = obj => !Equals(obj, value);
        // Re-evaluates the items against the new filter.
        AvailableLanguagesCollectionView.Refresh();
    }
}
