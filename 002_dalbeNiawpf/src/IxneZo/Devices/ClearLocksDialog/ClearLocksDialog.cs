/*
 * Declares the clear-locks window, which loads its XAML, and a view model with a single OK
 * command.
 */
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Devices.ClearLocksDialog
{
    /// <summary>
    /// Interaction logic for ClearLocksDialog.xaml
    /// </summary>
    public partial class ClearLocksDialog : Window
    {
        public ClearLocksDialog()
        {
            InitializeComponent();
        }
    }

    public partial class ClearLocksDialogViewModel : ObservableValidator
    {
        /// <summary>
        /// The generator exposes this as OkClickCommand for XAML to bind.
        /// </summary>
        [RelayCommand]
        public void OkClick()
        {
            Close();
        }
    }

}
