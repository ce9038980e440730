using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Sources.Controls
{
	/// <summary>
	/// Read-only grid of the information dialogs: a header row with the titles of Header's
	/// columns, then one row per item of Items, scrolled by a vertical scroll bar. Column 0 acts
	/// as the row selector and is drawn like a header cell. A click, the arrow and page keys or
	/// the mouse wheel move the selected cell.
	/// </summary>
	public class GridPanel : UserControl
	{
		private Header mHeader;
		private GridItems mItems;
		private int mRowMaxCount;
		private int mVisibleRows;
		private int mSelectedIndex;
		private int mSelectedHeader = 1;
		private bool mShowBackGround;
		private bool mItemsAutoSize;
		/// <summary>
		/// Index of the row drawn first, below the header.
		/// </summary>
		private int mTopRow;
		private readonly VScrollBar mScrollBar;

		public GridPanel()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			mScrollBar = new VScrollBar();
			mScrollBar.Dock = DockStyle.Right;
			mScrollBar.Minimum = 0;
			mScrollBar.Scroll += new ScrollEventHandler(mScrollBar_Scroll);
			Controls.Add(mScrollBar);
			UpdateScrollBar();
		}

		#region Properties

		/// <summary>
		/// The columns. Grids that show the same columns may share one Header.
		/// </summary>
		public Header Header
		{
			get { return mHeader; }
			set { mHeader = value; UpdateScrollBar(); Invalidate(); }
		}

		/// <summary>
		/// The rows; item i gives the text of column c as Items[i][c].
		/// </summary>
		public GridItems Items
		{
			get { return mItems; }
			set { mItems = value; mTopRow = 0; UpdateScrollBar(); Invalidate(); }
		}

		/// <summary>
		/// The most rows the grid holds; 0 sets no limit. Without ShowBackGround the grid offers
		/// this many rows, the ones past the items empty.
		/// </summary>
		public int RowMaxCount
		{
			get { return mRowMaxCount; }
			set { mRowMaxCount = value; UpdateScrollBar(); Invalidate(); }
		}

		/// <summary>
		/// How many rows fit below the header: the row height is the height divided among them and
		/// the header. 0 uses the items' own row height.
		/// </summary>
		public int VisibleRows
		{
			get { return mVisibleRows; }
			set { mVisibleRows = value; UpdateScrollBar(); Invalidate(); }
		}

		/// <summary>
		/// The selected row.
		/// </summary>
		public int SelectedIndex
		{
			get { return mSelectedIndex; }
			set { mSelectedIndex = value; Invalidate(); }
		}

		/// <summary>
		/// The column of the selected cell, its header drawn pressed.
		/// </summary>
		public int SelectedHeader
		{
			get { return mSelectedHeader; }
			set { mSelectedHeader = value; Invalidate(); }
		}

		/// <summary>
		/// True leaves the space below the last item in the dialog's colour instead of empty rows.
		/// </summary>
		public bool ShowBackGround
		{
			get { return mShowBackGround; }
			set { mShowBackGround = value; UpdateScrollBar(); Invalidate(); }
		}

		/// <summary>
		/// True wraps long texts and makes each item row as tall as its tallest cell.
		/// </summary>
		public bool ItemsAutoSize
		{
			get { return mItemsAutoSize; }
			set { mItemsAutoSize = value; UpdateScrollBar(); Invalidate(); }
		}

		#endregion

		/// <summary>
		/// Adds a column to the grid's Header.
		/// </summary>
		public void AddColumn(GridColumn mColumn)
		{
			mHeader.Add(mColumn);
			Invalidate();
		}

		#region Layout

		private int ItemCount
		{
			get { return mItems == null ? 0 : mItems.Count; }
		}

		/// <summary>
		/// Rows drawn and selectable: the items, or RowMaxCount rows when the empty ones are shown,
		/// never more than RowMaxCount.
		/// </summary>
		private int RowCount
		{
			get
			{
				int rows = mShowBackGround ? ItemCount : Math.Max(ItemCount, mRowMaxCount);
				if (mRowMaxCount > 0)
					rows = Math.Min(rows, mRowMaxCount);
				return rows;
			}
		}

		private int RowHeight
		{
			get
			{
				if (mVisibleRows > 0)
					return Math.Max(1, ClientSize.Height / (mVisibleRows + 1));
				return mItems != null ? mItems.Height : Font.Height + 3;
			}
		}

		private int GridWidth
		{
			get { return ClientSize.Width - (mScrollBar.Visible ? mScrollBar.Width : 0); }
		}

		private StringFormat CellFormat
		{
			get
			{
				StringFormat format = mItems != null ? (StringFormat)mItems.Format.Clone() : new StringFormat();
				if (mItemsAutoSize)
					format.FormatFlags &= ~StringFormatFlags.NoWrap;
				return format;
			}
		}

		/// <summary>
		/// Height of one row: the standard height, or with ItemsAutoSize enough for its wrapped
		/// texts.
		/// </summary>
		private int HeightOfRow(Graphics g, int row)
		{
			int height = RowHeight;
			if (!mItemsAutoSize || row >= ItemCount || mHeader == null)
				return height;
			using (StringFormat format = CellFormat)
			{
				for (int c = 1; c < mHeader.Count; c++)
				{
					int width = mHeader[c].Width - 4;
					if (width <= 0)
						continue;
					SizeF size = g.MeasureString(mItems[row][c], Font, width, format);
					height = Math.Max(height, (int)Math.Ceiling(size.Height) + 4);
				}
			}
			return height;
		}

		/// <summary>
		/// How many rows fit from the top row down.
		/// </summary>
		private int RowsOnPage()
		{
			using (Graphics g = CreateGraphics())
			{
				int y = RowHeight;
				int count = 0;
				for (int row = mTopRow; row < RowCount; row++)
				{
					y += HeightOfRow(g, row);
					if (y > ClientSize.Height)
						break;
					count++;
				}
				return Math.Max(1, count);
			}
		}

		private void UpdateScrollBar()
		{
			int rows = RowCount;
			int page = Math.Max(1, ClientSize.Height / RowHeight - 1);
			mScrollBar.Visible = rows > page;
			mScrollBar.Maximum = Math.Max(0, rows - 1);
			mScrollBar.LargeChange = page;
			mTopRow = Math.Max(0, Math.Min(mTopRow, rows - page));
			mScrollBar.Value = Math.Min(mTopRow, mScrollBar.Maximum);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScrollBar();
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(mShowBackGround ? SystemColors.Control : SystemColors.Window);
			if (mHeader == null)
				return;

			using (StringFormat centred = new StringFormat())
			using (StringFormat format = CellFormat)
			{
				centred.Alignment = StringAlignment.Center;
				centred.LineAlignment = StringAlignment.Center;
				centred.FormatFlags = StringFormatFlags.NoWrap;
				centred.Trimming = StringTrimming.Character;
				PaintCells(g, centred, format);
			}
		}

		private void PaintCells(Graphics g, StringFormat centred, StringFormat format)
		{
			int width = GridWidth;
			int rowHeight = RowHeight;

			// Header row.
			int x = 0;
			for (int c = 0; c < mHeader.Count && x < width; c++)
			{
				int w = mHeader[c].Width;
				if (w <= 0)
					continue;
				DrawHeaderCell(g, new Rectangle(x, 0, w, rowHeight), mHeader[c].Title, c == mSelectedHeader, centred);
				x += w;
			}

			// Rows.
			int y = rowHeight;
			using (Pen gridPen = new Pen(SystemColors.ControlDark))
			{
				for (int row = mTopRow; row < RowCount && y < ClientSize.Height; row++)
				{
					int h = HeightOfRow(g, row);
					x = 0;
					for (int c = 0; c < mHeader.Count && x < width; c++)
					{
						int w = mHeader[c].Width;
						if (w <= 0)
							continue;
						Rectangle cell = new Rectangle(x, y, w, h);
						string text = row < ItemCount ? mItems[row][c] : "";
						if (c == 0)
							DrawHeaderCell(g, cell, text, row == mSelectedIndex, centred);
						else
						{
							g.FillRectangle(SystemBrushes.Window, cell);
							g.DrawLine(gridPen, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
							g.DrawLine(gridPen, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Bottom - 1);
							Rectangle textArea = new Rectangle(cell.X + 2, cell.Y + 1, cell.Width - 4, cell.Height - 2);
							g.DrawString(text, Font, SystemBrushes.WindowText, textArea, format);
							if (row == mSelectedIndex && c == mSelectedHeader)
							{
								using (Pen selected = new Pen(Focused ? SystemColors.WindowText : SystemColors.ControlDark, 2))
									g.DrawRectangle(selected, cell.X + 1, cell.Y + 1, cell.Width - 3, cell.Height - 3);
							}
						}
						x += w;
					}
					y += h;
				}
			}
		}

		private void DrawHeaderCell(Graphics g, Rectangle cell, string text, bool selected, StringFormat format)
		{
			g.FillRectangle(selected ? SystemBrushes.ControlDark : SystemBrushes.Control, cell);
			ControlPaint.DrawBorder3D(g, cell, Border3DStyle.RaisedInner);
			g.DrawString(text, Font, selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, cell, format);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion

		#region Mouse and keys

		private void mScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			mTopRow = e.NewValue;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (mHeader == null || e.Y < RowHeight || e.X >= GridWidth)
				return;

			int row = mTopRow;
			using (Graphics g = CreateGraphics())
			{
				int y = RowHeight + HeightOfRow(g, row);
				while (e.Y >= y && row < RowCount)
				{
					row++;
					y += HeightOfRow(g, row);
				}
			}
			if (row >= RowCount)
				return;

			int x = 0;
			for (int c = 0; c < mHeader.Count; c++)
			{
				x += Math.Max(0, mHeader[c].Width);
				if (e.X < x)
				{
					// Column 0 selects the row and keeps the selected column.
					if (c > 0)
						mSelectedHeader = c;
					break;
				}
			}
			SelectedIndex = row;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			ScrollTo(mTopRow - e.Delta / 120 * SystemInformation.MouseWheelScrollLines);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (mHeader == null || RowCount == 0)
				return;
			int row = mSelectedIndex;
			switch (e.KeyCode)
			{
				case Keys.Up: row--; break;
				case Keys.Down: row++; break;
				case Keys.PageUp: row -= RowsOnPage(); break;
				case Keys.PageDown: row += RowsOnPage(); break;
				case Keys.Home: row = 0; break;
				case Keys.End: row = RowCount - 1; break;
				case Keys.Left:
					if (mSelectedHeader > 1)
						SelectedHeader = mSelectedHeader - 1;
					return;
				case Keys.Right:
					if (mSelectedHeader < mHeader.Count - 1)
						SelectedHeader = mSelectedHeader + 1;
					return;
				default:
					return;
			}
			row = Math.Max(0, Math.Min(RowCount - 1, row));
			if (row < mTopRow)
				ScrollTo(row);
			else if (row >= mTopRow + RowsOnPage())
				ScrollTo(row - RowsOnPage() + 1);
			SelectedIndex = row;
			e.Handled = true;
		}

		private void ScrollTo(int row)
		{
			int last = Math.Max(0, mScrollBar.Maximum - mScrollBar.LargeChange + 1);
			mTopRow = Math.Max(0, Math.Min(last, row));
			if (mScrollBar.Visible)
				mScrollBar.Value = mTopRow;
			Invalidate();
		}

		#endregion
	}
}
