/*
 * View model holding an internal Description field excluded from serialization.
 */
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.FrontPage;

public class FrontPageCustomerSystemViewModel : ObservableValidatorBase
{
    [NonSerialized]
    internal string Description;
}
