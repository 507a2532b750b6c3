/*
 * Supplies the wizard page's automation ids, default initialization, an updated-state check and a
 * user-guide command. Both automation ids are built from PageTitle. Initialize moves PageState to
 * Existing, which IsPageUpdated then reads as updated. The RelayCommand attribute generates
 * OpenUserGuideCommand for binding, and the command opens either the general guide or UserGuide's
 * link.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace dalbeNia.wpf.Controls.Wizard
{
	public abstract partial class IxneZoWizardPageBase : ObservableValidatorBase
	{
        /// <summary>
        /// Writes the backing fields directly, so no change notification fires during construction.
        /// </summary>
        protected IxneZoWizardPageBase()
        {
            _iconState = WizardPageIconState.DefaultIcon;
            _isVisible = true;
        }

        #region Properties

        public string AutomationId
        {
            get
            {
                // With no title, a fixed id is returned instead of a generated one.
                if(string.IsNullOrEmpty(PageTitle))
                {
                    return "New";
                }

                return AutomationIdHelper.MakeCamelCase(PageTitle, "Tab");
            }
        }

        public string AutomationIdForTabPanelItems
        {
            get
            {
                if(string.IsNullOrEmpty(PageTitle))
                {
                    return "NewTabPanelItem";
                }

                return AutomationIdHelper.MakeCamelCase(PageTitle, "TabPanelItem");
            }
        }

        public string? UserGuide { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// After this base version runs, IsPageUpdated returns true unless a subclass changes
        /// PageState later.
        /// </summary>
        public virtual Task Initialize()
        {
            PageState = IxneZoControlPageState.Existing;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Loading, Undefined and New give false; Existing and Updated give true; any other value
        /// falls through to false.
        /// </summary>
        public virtual bool IsPageUpdated()
        {
            switch (PageState)
            {
                case IxneZoControlPageState.Loading:
                case IxneZoControlPageState.Undefined:
                case IxneZoControlPageState.New:
                    return false;

                case IxneZoControlPageState.Existing:
                case IxneZoControlPageState.Updated:
                    return true;
            }

            return false;
        }

        #endregion

        #region Commands

        [RelayCommand]
        private void OpenUserGuide()
        {
            // Only null selects the general guide; an empty string still goes to OpenUrl.
            if(UserGuide is null)
            {
                // General user guide
                WebHelper.OpenUserGuide();

                return;
            }

            // Specific article
            WebHelper.OpenUrl(UserGuide);
        }

        #endregion
    }
}
