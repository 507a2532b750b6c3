using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    /// <summary>
    /// Summary page that displays the details of a private premises set up.
    /// </summary>
    public class PrivatePremisesSummaryPageViewModel : IxneZoSummaryPageViewModel
    {
        #region Constructor

        /// <summary>
        /// Creates a new summary <see cref="PrivatePremisesSummaryPageViewModel"/> wizard page.
        /// </summary>
        public PrivatePremisesSummaryPageViewModel()
        {
            // The guide is fixed at construction, so every private premises summary page shows the
            // same user guide text.
            UserGuide = UserInterfaceConstants.PrivatePremisesWizardUserGuide;
        }

        #endregion
    }
}
