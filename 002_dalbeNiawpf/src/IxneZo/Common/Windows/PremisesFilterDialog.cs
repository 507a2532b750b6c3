/*
 * Defines the premises filter window, whose constructor only loads the matching XAML through the
 * generated InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using sydeto.manager.Domain.Api;
using dalbeNia.wpf.IxneZo.Common.Dialogs.MyViewModels;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Common.Windows
{
    /// <summary>
    /// Interaction logic for PremisesFilterDialog.xaml
    /// </summary>
    public partial class PremisesFilterDialog : Window
    {


        public PremisesFilterDialog()
        {
            // Builds the element tree declared in XAML.
            InitializeComponent();
        }
    }
}
