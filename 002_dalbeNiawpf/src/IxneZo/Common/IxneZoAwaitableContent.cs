/*
 * User control that wraps its own content and, while IsBusy and IsProgressBarEnabled are both
 * true, hides that content behind an indeterminate progress bar. OnInitialized moves the declared
 * Content into a ContentPresenter inside a new Grid and sets both children's starting visibility;
 * IsBusyChanged then flips them on each later IsBusy change.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common
{
    public class IxneZoAwaitableContent : UserControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(IxneZoAwaitableContent), new PropertyMetadata(false, IsBusyChanged));
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Defaults to true; when false, IsBusy never hides the content.
        /// </summary>
        public static readonly DependencyProperty IsProgressBarEnabledProperty = DependencyProperty.Register(nameof(IsProgressBarEnabled), typeof(bool), typeof(IxneZoAwaitableContent), new PropertyMetadata(true));
        public bool IsProgressBarEnabled
        {
            get { return (bool)GetValue(IsProgressBarEnabledProperty); }
            set { SetValue(IsProgressBarEnabledProperty, value); }
        }

        private ContentPresenter dynamicContent = null!;
        private ContentPresenter DynamicContent
        {
            get { return dynamicContent; }
            set { dynamicContent = value; }
        }

        private Control progressControl = null!;
        private Control ProgressControl
        {
            get { return progressControl; }
            set { progressControl = value; }
        }


        private static void IsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IxneZoAwaitableContent? control = d as IxneZoAwaitableContent;

            // Before OnInitialized the two children are still null, so early changes are skipped
            // here and picked up by the initial visibility set in OnInitialized.
            if (control == null || control.progressControl == null || control.dynamicContent == null)
                return;

            bool busy = (bool)e.NewValue;

            // Only an IsBusy change calls this; changing IsProgressBarEnabled alone leaves
            // visibility as it is until IsBusy next changes.
            control.ProgressControl.Visibility = (busy && control.IsProgressBarEnabled) ? Visibility.Visible : Visibility.Collapsed;
            control.DynamicContent.Visibility = (busy && control.IsProgressBarEnabled) ? Visibility.Collapsed : Visibility.Visible;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            Grid grid = new Grid();

            ProgressControl = new ProgressBar { Height = 10, IsIndeterminate = true, VerticalAlignment = VerticalAlignment.Top, Visibility = (IsBusy && IsProgressBarEnabled) ? Visibility.Visible : Visibility.Collapsed };
            // Content must be read here before the next step replaces it with the grid, or the
            // original content would be lost.
            DynamicContent = new ContentPresenter { Content = Content, Visibility = (IsBusy && IsProgressBarEnabled) ? Visibility.Collapsed : Visibility.Visible };

            grid.Children.Add(DynamicContent);
            // Added after the content so it is drawn on top, as a 10-pixel bar at the top of the
            // grid.
            grid.Children.Add(ProgressControl);

            Content = grid;
        }
    }
}
