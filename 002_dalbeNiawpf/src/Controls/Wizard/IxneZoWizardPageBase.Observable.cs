/*
 * Declares the wizard page's bindable state as private fields that the CommunityToolkit generator
 * turns into public properties raising change notifications. The only hand-written logic ties the
 * divider's visibility to the loading bar's, so the two are never shown together.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Drawing.Text;
using System.Runtime.Intrinsics.X86;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using System.CodeDom.Compiler;

namespace dalbeNia.wpf.Controls.Wizard
{
    public abstract partial class IxneZoWizardPageBase
    {
        #region Observables
		
		[ObservableProperty]
        private bool _isEnabled;

        [ObservableProperty]
        private WizardPageIconState _iconState;

        [ObservableProperty]
        private bool _isInitialized;

        [ObservableProperty]
        private bool _isPageNumbersInitialized;

        [ObservableProperty]
        private int _pageIndex;

        [ObservableProperty]
        [SuppressMessage("CommunityToolkit.Mvvm.SourceGenerators.ObservablePropertyGenerator", "MVVMTK0045:Using [ObservableProperty] on fields is not AOT compatible for WinRT", Justification = "Not using Uno")]
        private IxneZoPageSettings _pageSettings = new IxneZoPageSettings();

        [ObservableProperty]
        private string _pageSubTitle;

        [ObservableProperty]
        private string _pageTitle;

        [ObservableProperty]
        private string? _pageWarning;

        [ObservableProperty]
        private bool _isVisible;

        [ObservableProperty]
        private bool _isEditMode;

        [ObservableProperty]
        private bool _isDividerVisible;

        [ObservableProperty]
        private bool _isLoadingBarVisible;

        /// <summary>
        /// The generated IsLoadingBarVisible setter calls this hook after the value changes, so the
        /// divider always takes the opposite value: showing the loading bar hides the divider, and
        /// hiding it shows the divider.
        /// </summary>
        partial void OnIsLoadingBarVisibleChanged(bool value)
        {
            IsDividerVisible = !value;
        }

        #endregion

    }
}
