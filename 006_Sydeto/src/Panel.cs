/*
 * Holds panel dimensions, limits and state flags, and keeps PageInfo items in an ArrayList-based
 * list that can add, copy and filter them. Only Reset derives a Panel flag, IsEnabled2, from
 * Limit. TileList reads its contents as PageInfo, so every element must be one for Copy and
 * FilterByTitle to run.
 */
using System;
using System.Collections;

namespace Sydeto.P10if
{
    public class Panel
    {
        [NonSerialized]
        internal string Note;

        public Panel(int width, int height, string title, int offset, int unusedValue, int limit, int capacity, string unusedText)
        {
            Width2 = width;
            Offset2 = offset;
            Limit = limit;
            Capacity = capacity;
            Height2 = height;
            Title = title;
            Position2 = 0;
            IsHidden = false;
        }

        public Panel()
        {
        }

        public int Position2 { get; set; }

        public int Width2 { get; set; }

        public int Height2 { get; set; }

        public string Title { get; set; }

        public int Offset2 { get; set; }

        public int Limit { get; set; }

        public int Capacity { get; set; }

        public string Label { get; set; }

        public bool IsEnabled2 { get; set; }

        public bool IsVisible2 { get; set; }

        public bool IsLocked2 { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsHidden { get; set; }

        public void Reset()
        {
            // Disables the panel only when Limit is exactly 255: Limit 255 gives false, while 254
            // or 256 gives true.
            IsEnabled2 = !(Limit == 255);
        }
    }

    public class TileList : ArrayList
    {
        [NonSerialized]
        internal string Caption;

        /// <summary>
        /// Builds the item, appends it at the end and hands it back to the caller.
        /// </summary>
        public PageInfo AddTile(int first, int second, string text)
        {
            PageInfo tile = new PageInfo(first, second, text);
            Add(tile);
            return tile;
        }

        public TileList Copy()
        {
            TileList copy = new TileList();
            // Fills a new list in the same order; the items themselves are not rebuilt.
            foreach (PageInfo item in this)
                copy.Add(item);
            return copy;
        }

        public TileList FilterByTitle(string label)
        {
            TileList result = new TileList();
            // Keeps matching items in their original order; no match yields an empty list, not
            // null.
            foreach (PageInfo item in this)
                if (item.Label == label)
                    result.Add(item);
            return result;
        }

        public TileList()
        {
        }
    }
}
