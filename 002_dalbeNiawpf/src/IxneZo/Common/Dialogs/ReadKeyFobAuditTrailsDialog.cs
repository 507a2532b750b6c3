/*
 * Same shape as the audit trail dialog: a window that loads its XAML, an attached
 * ResultDataContext slot, and a view model in which confirming and cancelling have the same effect
 * of switching IsVisible off.
 */
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using sydeto.manager.shared.Extensions;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs
{
    /// <summary>
    /// Interaction logic for ReadKeyFobAuditTrailsDialog.xaml
    /// </summary>
    public partial class ReadKeyFobAuditTrailsDialog : Window
    {
        /// <summary>
        /// Attached and typed object with a null default, so a result of any kind can be stored on
        /// any element.
        /// </summary>
        public static DependencyProperty ResultDataContextProperty =
            DependencyProperty.RegisterAttached("ResultDataContext", typeof(object), typeof(ReadKeyFobAuditTrailsDialog), new PropertyMetadata(null));


        public ReadKeyFobAuditTrailsDialog()
        {
            InitializeComponent();
        }
    }

    public partial class ReadKeyFobAuditTrailsDialogViewModel : ObservableValidator
    {
        [ObservableProperty]
        private bool _isVisible = false;

        /// <summary>
        /// The generator turns this into OkClickCommand; it and CancelCommand both leave IsVisible
        /// false.
        /// </summary>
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
