/*
 * Holds one icon-plus-text value: an icon path, a text, an optional tooltip for the icon and which
 * side of the text the icon sits on.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace dalbeNia.wpf.IxneZo.Common.Controls.GenericDataGridObjectTypes
{
    public class IconAndText
    {
        public string IconPath { get; set; }

        public string Text { get; set; }

        public string? IconTooltip { get; set; }

        public IconPosition IconPosition { get; set; }

        /// <summary>
        /// The tooltip defaults to null and the position to Leading, so a call with just a path and
        /// a text gives a leading icon with no tooltip.
        /// </summary>
        public IconAndText(string iconPath, string text, string? iconTooltip = null, IconPosition iconPosition = IconPosition.Leading )
        {
            IconPath = iconPath;
            Text = text;
            IconTooltip = iconTooltip;
            IconPosition = iconPosition;
        }
    }
}
