/*
 * Lays out tab headers in one row and splits the visible children into those that fit the
 * available width and those that overflow, then reports the overflow list through an event.
 * MeasureOverride measures each visible child at its natural width, compares the total with the
 * available width and toggles OverflowButton. ArrangeOverride then places only VisibleItems from
 * left to right. OverflowButton and MeasureOverflowButton are read during measuring, so both must
 * be set before the first measure pass.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace dalbeNia.wpf.IxneZo.Common.Controls.OverflowTabControl
{
    public class OverflowTabPanel : TabPanel
    {
        /// <summary>
        /// Both lists are cleared and refilled on each measure pass, and ArrangeOverride relies on
        /// VisibleItems from the latest pass.
        /// </summary>
        private readonly List<UIElement> _OverflowItems = new();
        private readonly List<UIElement> _VisibleItems = new();
        /// <summary>
        /// Raised at the end of each measure pass that runs to completion, whether or not the list
        /// changed, but not on the pass that returns early to show the button.
        /// </summary>
        public event System.EventHandler<List<UIElement>> OverflowItemsChanged;
        public List<UIElement> OverflowItems => _OverflowItems;
        public List<UIElement> VisibleItems => _VisibleItems;
        private ButtonBase _OverflowButton;
        /// <summary>
        ///     Visibility depends on the overflow state.
        /// </summary>
        public ButtonBase OverflowButton
        {
            get => _OverflowButton;
            set => _OverflowButton = value;
        }
        private ButtonBase _measureOverflowButton;
        /// <summary>
        ///     Will be used to measure available space.
        /// </summary>
        public ButtonBase MeasureOverflowButton
        {
            get => _measureOverflowButton;
            set => _measureOverflowButton = value;
        }
        protected override Size MeasureOverride(Size constraint)
        {
            OverflowItems.Clear();
            VisibleItems.Clear();
            var availableSize = constraint;
            var widthUsed = 0d;
            var heightUsed = 0d;

            foreach (UIElement item in InternalChildren)
            {
                if (item.Visibility != Visibility.Visible)
                    continue;
                // Infinite width lets each child report its full natural width instead of
                // shrinking to fit.
                item.Measure(new Size(double.PositiveInfinity, availableSize.Height));
                widthUsed += item.DesiredSize.Width;
                heightUsed = System.Math.Max(heightUsed, item.DesiredSize.Height);
            }

            var width = availableSize.Width;

            // A shown button's width is added back, so the row is tested as if the button were
            // hidden: with 300 available and a 20-wide button, tabs totalling 310 fit and the
            // button collapses.
            if (OverflowButton.IsVisible)
                width += OverflowButton.DesiredSize.Width;

            if (widthUsed <= width)
            {
                OverflowButton.Visibility = Visibility.Collapsed;
                VisibleItems.AddRange(InternalChildren.Cast<UIElement>()
                                                      .Where(c => c.Visibility == Visibility.Visible));
            }
            else
            {
                // On first overflow the button is shown and a zero size is returned, so another
                // measure pass runs after the button has a DesiredSize.
                if (!OverflowButton.IsVisible)
                {
                    OverflowButton.Visibility = Visibility.Visible;
                    InvalidateMeasure();
                    return new Size(0d, 0d);
                }

                widthUsed = 0d;

                for (var i = 0; i < InternalChildren.Count; i++)
                {
                    var childElement = InternalChildren[i];
                    if (childElement.Visibility != Visibility.Visible)
                        continue;

                    // Children are taken in order while their running width fits.
                    if (widthUsed + childElement.DesiredSize.Width <= availableSize.Width)
                    {
                        VisibleItems.Add(childElement);
                        widthUsed += childElement.DesiredSize.Width;
                        continue;
                    }

                    // A selected tab that does not fit may still stay visible when the two buttons
                    // differ in width: with widths 40 and 24 it may overshoot the available width
                    // by up to 16.
                    if (childElement is TabItem tabItem && tabItem.IsSelected)
                    {
                        var widthAdjustment =
                            OverflowButton.DesiredSize.Width - MeasureOverflowButton.DesiredSize.Width;
                        if (System.Math.Abs(widthAdjustment) > 0.1 &&
                            widthUsed + childElement.DesiredSize.Width <=
                            availableSize.Width + widthAdjustment)
                        {
                            VisibleItems.Add(childElement);
                            widthUsed += childElement.DesiredSize.Width;
                            continue;
                        }
                    }

                    // The child that failed and every later visible child overflow, even if a
                    // later one would fit.
                    OverflowItems.AddRange(InternalChildren.Cast<UIElement>().Skip(i)
                                           .Where(c => c.Visibility == Visibility.Visible));

                    break;
                }
            }

            var ovEvent = OverflowItemsChanged;
            ovEvent?.Invoke(this, OverflowItems);

            return new Size(widthUsed, heightUsed);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var x = 0d;
            double fitWidth = 0;
            double fitHeight = 0;

            foreach (UIElement item in InternalChildren)
            {
                if (VisibleItems.Contains(item))
                {
                    item.Arrange(new Rect(new Point(x, 0d), item.DesiredSize));
                    x += item.DesiredSize.Width;
                    fitWidth += item.DesiredSize.Width;
                    fitHeight = System.Math.Max(fitHeight, item.DesiredSize.Height);
                    continue;
                }

                // Arranging at zero size hides overflowed children while they stay in the panel.
                item.Arrange(new Rect(0, 0, 0, 0));
            }

            return new Size(fitWidth, fitHeight);
        }

        /// <summary>
        /// A new render size reruns measuring and arranging so the split follows the new width.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            InvalidateMeasure();
            InvalidateArrange();
        }
    }
}
