/*
 * Exposes SelectedEntry through the generated property, starting at 2.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace dalbeNia.wpf.IxneZo.Common.Windows
{
    public partial class PremisesFilterViewModel
    {
        [ObservableProperty]
        public int _selectedEntry = 2;

    }



}
