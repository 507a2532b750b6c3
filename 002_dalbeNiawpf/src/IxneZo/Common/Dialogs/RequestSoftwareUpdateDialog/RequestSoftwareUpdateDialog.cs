using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.Converters;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using MaterialDesignThemes.Wpf;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog
{
    /// <summary>
    /// Interaction logic for RequestSoftwareUpdateDialog.xaml
    /// </summary>
    public partial class RequestSoftwareUpdateDialog : Window
    {
        /// <summary>
        /// Typed ResultDataItem, so only that type is accepted as the attached result.
        /// </summary>
        public static DependencyProperty ResultDataContextProperty =
            DependencyProperty.RegisterAttached("ResultDataContext", typeof(ResultDataItem), typeof(RequestSoftwareUpdateDialog), new PropertyMetadata(null));

        public RequestSoftwareUpdateDialog()
        {
            InitializeComponent();
        }
    }

    public partial class RequestSoftwareUpdateDialogViewModel : ObservableValidator
    {
        /// <summary>
        /// The dialog starts hidden; this view model holds nothing else.
        /// </summary>
        [ObservableProperty]
        private bool _isVisible = false;


    }
}
