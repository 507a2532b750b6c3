/*
 * Sizes a window once, when it initializes, from fixed height and width tiers matched to the
 * working area of the screen that holds the main window, then centers it if its startup location
 * was manual. Sizes the user sets by resizing a visible, already scaled window are kept in static
 * state shared by all instances and passed to the scaler for later windows. A stored size is
 * dropped when a window opens on a different screen. The title bar color is also set here.
 */
using dalbeNia.wpf.Common;
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;


namespace dalbeNia.wpf.Controls.Behaviors
{
    public class ScaleWindowBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SizeChanged += AssociatedObject_SizeChanged;
            AssociatedObject.Initialized += AssociatedObject_Initialized;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= AssociatedObject_SizeChanged;
            AssociatedObject.Initialized -= AssociatedObject_Initialized;
            base.OnDetaching();
        }

        private void AssociatedObject_Initialized(object sender, EventArgs e)
        {
            // The screen comes from the main window's handle, not the attached window's, so the
            // tiers follow the monitor the main window is on.
            var currentScreen = Screen.FromHandle(new WindowInteropHelper(WpfWindowScaler.MainWpfWindow).Handle);

            // A size chosen by the user only applies to the screen it was chosen on
            if (currentScreen?.DeviceName != PreviousScreen?.DeviceName)
            {
                UserModifiedSize = null;
            }

            // Only scale windows if needed
            if (!HasScaledWindow)
            {
                // Target sizes for each screen tier; WpfWindowScaler.ScaleForm picks among them
                // using the working-area width and height passed below.
                var settings = new WpfWindowScalerSettings
                {
                    HeightLessThan768 = 550,
                    Height768 = 600,
                    Height900 = 710,
                    Height1080 = 850,
                    Height1200 = 950,
                    Height1440 = 1100,
                    Height2304 = 1600,
                    WidthLessThan1366 = 950,
                    Width1366 = 1000,
                    Width1600 = 1150,
                    Width1920 = 1400,
                    Width2560 = 1800,
                    Width4096 = 2800
                };
                WpfWindowScaler.ScaleForm(AssociatedObject, settings, UserModifiedSize, currentScreen.WorkingArea.Width, currentScreen.WorkingArea.Height);
                HasScaledWindow = true;

                // Switching Manual to CenterScreen places the newly sized window in the middle of
                // the screen rather than at a stale manual position.
                if (AssociatedObject.WindowStartupLocation == WindowStartupLocation.Manual)
                {
                    // Reset location...
                    AssociatedObject.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }

            // Saved statically so the next window's Initialized can tell whether it opened on a
            // different screen.
            PreviousScreen = currentScreen;
            WinApiHelper.SetWindowTitleBarColor(AssociatedObject, "SurfaceColor");
        }

        /// <summary>
        /// HasScaledWindow belongs to each behavior instance, while PreviousScreen and
        /// UserModifiedSize are static and shared by every window using this behavior.
        /// </summary>
        private bool HasScaledWindow { get; set; }
        private static Screen PreviousScreen { get; set; }
        private static Size? UserModifiedSize { get; set; }
        private void AssociatedObject_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes before scaling, or while the window is hidden, are not treated as user
            // choices.
            if (!HasScaledWindow || AssociatedObject.Visibility != Visibility.Visible)
            {
                return;
            }
            UserModifiedSize = e.NewSize;
        }
    }
}
