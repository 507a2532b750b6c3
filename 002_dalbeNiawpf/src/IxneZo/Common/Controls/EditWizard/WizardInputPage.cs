/*
 * Base control that sets input fields to one of two fixed widths, depending on the width
 * available.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.EditWizard
{
    internal class WizardInputPage : UserControl
    {
        public int FullWidthOfInputField => 664;

        public int HalfWidthOfInputField => 320;

        private const int WidthThreshold = 680;

        public void AdjustWidth(Control control, double width)
        {
            // The threshold is exclusive: a width of 700 gives 664, while 680 or less gives 320.
            control.Width = width > WidthThreshold
                ? FullWidthOfInputField
                : HalfWidthOfInputField;
        }
    }
}
