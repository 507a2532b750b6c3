/*
 * Holds a reboot request window and its view model, where a date and a time are kept as separate
 * nullable values and both OK and Cancel only set IsVisible to false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.Converters;
using MaterialDesignThemes.Wpf;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestRebootDialog
{
    /// <summary>
    /// Interaction logic for RequestRebootDialog.xaml
    /// </summary>
    public partial class RequestRebootDialog : Window
    {
        /// <summary>
        /// Unlike the object-typed versions in the other dialogs, this attached property is typed
        /// as ResultDataItem, with null as default.
        /// </summary>
        public static DependencyProperty ResultDataContextProperty =
            DependencyProperty.RegisterAttached("ResultDataContext", typeof(ResultDataItem), typeof(RequestRebootDialog), new PropertyMetadata(null));


        public RequestRebootDialog()
        {
            InitializeComponent();
        }
    }

    public partial class RequestRebootDialogViewModel : ObservableValidator
    {
        [ObservableProperty]
        private bool _isVisible = false;

        /// <summary>
        /// Required rejects null, so an unset date or time counts as an error when the validator
        /// checks it; the attribute carries over to the generated property.
        /// </summary>
        [Required]
        [ObservableProperty]
        private DateTime? _selectedRebootDate;

        [Required]
        [ObservableProperty]
        private TimeSpan? _selectedRebootTime;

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
