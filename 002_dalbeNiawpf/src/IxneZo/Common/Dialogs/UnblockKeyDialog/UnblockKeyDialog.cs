/*
 * Provides the unblock-key window, which only loads its XAML, plus a view model with OK and Cancel
 * commands that both set IsVisible to false and raise the change event.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using MaterialDesignThemes.Wpf;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.UnblockKeyDialog
{
    /// <summary>
    /// Interaction logic for UnblockKeyDialog.xaml
    /// </summary>
    public partial class UnblockKeyDialog : Window
    {
        /// <summary>
        /// Attached object-typed property with a null default, usable on any element to carry a
        /// result.
        /// </summary>
        public static DependencyProperty ResultDataContextProperty =
            DependencyProperty.RegisterAttached("ResultDataContext", typeof(object), typeof(UnblockKeyDialog), new PropertyMetadata(null));

        public UnblockKeyDialog()
        {
            InitializeComponent();
        }
    }
   
    public partial class UnblockKeyDialogViewModel : ObservableValidator
    {
        /// <summary>
        /// The generated IsVisible starts at false.
        /// </summary>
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
