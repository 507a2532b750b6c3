/*
 * Declares the reset-MFA window, an attached ResultDataContext that holds a two-state result, and
 * a view model whose OK and Cancel commands both switch IsVisible off.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using sydeto.manager.shared;
using sydeto.manager.shared.Enums;
using sydeto.manager.shared.Extensions;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.ResetUserMfaDialog
{
    /// <summary>
    /// Interaction logic for ResetUserMfaDialog.xaml
    /// </summary>
    public partial class ResetUserMfaDialog : Window
    {
        /// <summary>
        /// Typed as the nested ResultDataType enum, so an element with no value set reads Success
        /// (0) rather than null.
        /// </summary>
        public static DependencyProperty ResultDataContextProperty =
            DependencyProperty.RegisterAttached("ResultDataContext", typeof(ResultDataType), 
                typeof(ResetUserMfaDialog), new PropertyMetadata(ResultDataType.Success));

        public enum ResultDataType
        {
            Success=0,
            /// <summary>
            /// Takes the next value, 1.
            /// </summary>
            Error
        }
        
        public ResetUserMfaDialog()
        {
            InitializeComponent();
        }
    }

public partial class ResetUserMfaDialogViewModel : ObservableValidator
    {
        [ObservableProperty]
        private bool _isVisible = false;

        /// <summary>
        /// The Task return makes the generator emit an asynchronous OkClickCommand.
        /// </summary>
        [RelayCommand]
        public async Task OkClick()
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
