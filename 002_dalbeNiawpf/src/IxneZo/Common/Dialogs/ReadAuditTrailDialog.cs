/*
 * Pairs a WPF window that only loads its XAML with a view model whose two commands both set
 * IsVisible to false. Anything that shows or hides the dialog has to watch that property through
 * the change notification the generated property raises.
 */
using System.Windows;
using System.Windows.Controls;
using sydeto.manager.shared.Extensions;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using MaterialDesignThemes.Wpf;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs
{
    /// <summary>
    /// Interaction logic for ReadAuditTrailDialog.xaml
    /// </summary>
    public partial class ReadAuditTrailDialog : Window
    {
        /// <summary>
        /// Registered as attached, so any element can carry a ResultDataContext value of any type;
        /// it starts as null.
        /// </summary>
        public static DependencyProperty ResultDataContextProperty =
            DependencyProperty.RegisterAttached("ResultDataContext", typeof(object), typeof(ReadAuditTrailDialog), new PropertyMetadata(null));

        public ReadAuditTrailDialog()
        {
            InitializeComponent();
        }
    }

    public partial class ReadAuditTrailDialogViewModel : ObservableValidator
    {
        [ObservableProperty]
        private bool _isVisible = false;

        [RelayCommand]
        public void OkClick()
        {
            IsVisible = false;
        }

        [RelayCommand]
        public void Cancel()
        {
            IsVisible = false;
        }
    }
}
