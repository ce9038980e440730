/*
 * GridItem is a row that returns its cell text by column index. GridItems is an ordered list of
 * such rows that share one row Height, 16 by default, and one StringFormat for drawing their text.
 * Rows can only be appended, read by position, counted and sorted with a comparer the caller
 * supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Velvario.HPV_Solo.Sources.Controls
{
    public abstract class GridItem
    {
        public abstract string this[int index]
        {
            get;
        }
    }

    public abstract class GridItems
    {
        private readonly List<GridItem> Items;
        public StringFormat Format;
        public int Height = 16;

        /// <summary>
        /// Text drawn with this format stays on one line, is left-aligned and vertically centered,
        /// and is cut at a character boundary.
        /// </summary>
        public GridItems()
        {
            Items = new List<GridItem>();

            Format = new StringFormat();
            Format.Alignment = StringAlignment.Near;
            Format.LineAlignment = StringAlignment.Center;
            Format.FormatFlags = StringFormatFlags.NoWrap;
            Format.Trimming = StringTrimming.Character;
        }

        public GridItem this[int index]
        {
            get { return Items[index]; }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public void Add(GridItem mItem)
        {
            Items.Add(mItem);
        }

        /// <summary>
        /// List.Sort is not stable, so rows the comparer treats as equal may change their relative
        /// order.
        /// </summary>
        public void Sort(IComparer<GridItem> mComparer)
        {
            Items.Sort(mComparer);
        }
    }
}
