/*
 * Lets a click anywhere on a row toggle that row's lock selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Devices.Program
{
    /// <summary>
    /// Interaction logic for SelectLocksPage.xaml
    /// </summary>
    public partial class SelectLocksPage : UserControl
    {
        public SelectLocksPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Elements whose DataContext is not a LockViewModel are ignored.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is not FrameworkElement fe)
            {
                return;
            }

            if (fe.DataContext is not LockViewModel viewModel)
            {
                return;
            }

            viewModel.IsSelected = !viewModel.IsSelected;

            // Marking the event handled stops it from bubbling further up the element tree.
            e.Handled = true;
        }
    }
}
