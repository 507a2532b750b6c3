using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestSoftwareUpdateDialog
{
    /// <summary>
    /// Interaction logic for RequestSoftwareUpdateDialog.xaml
    /// </summary>
    public partial class RequestSoftwareUpdateDialog
    {
        /// <summary>
        /// Attached and typed object, as in the other dialogs (nothing declares a ResultDataItem), so
        /// any element can carry any result; it starts as null.
        /// </summary>
        public static DependencyProperty ResultDataContextProperty =
            DependencyProperty.RegisterAttached("ResultDataContext", typeof(object), typeof(RequestSoftwareUpdateDialog), new PropertyMetadata(null));

        public RequestSoftwareUpdateDialog()
        {
            InitializeComponent();
        }
    }

    public partial class RequestSoftwareUpdateDialogViewModel
    {
        /// <summary>
        /// The dialog starts hidden; this view model holds nothing else.
        /// </summary>
        [ObservableProperty]
        private bool _isVisible = false;


    }
}
