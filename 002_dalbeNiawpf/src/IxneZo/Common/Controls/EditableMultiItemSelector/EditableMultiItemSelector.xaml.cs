/*
 * Code-behind that caps the ItemsControl's width at two thirds of its grid whenever the grid
 * resizes.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.EditableMultiItemSelector;

internal partial class EditableMultiItemSelector
{
    public EditableMultiItemSelector()
    {
        InitializeComponent();
    }

    private void Grid_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        switch (sender)
        {
            case Grid grid:
                // 2 / 3f uses float division, since integer 2 / 3 is 0; a 600-wide grid gives a
                // MaxWidth of 400.
                ItemsControl.MaxWidth = grid.ActualWidth * (2 / 3f);
                break;
        }
    }
}
