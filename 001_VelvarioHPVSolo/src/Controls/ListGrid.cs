/*
 * A scrollable grid built from ListCell child controls. Header cells in Columns sit in a row
 * across the top, and each entry in Items is a row cell whose SubItems fill the remaining columns
 * from left to right. SetScrolls and ResetItems fit the control to its parent and show a vertical
 * scrollbar when the rows overflow. The scrollbar, the mouse wheel and ProcessKey all end in
 * RepositionItems, which moves the visible rows to just below the header and reorders them in
 * Controls. AddColumn must come before AddItem, and a Parent is needed before any layout runs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Controls
{
	public class ListGrid : System.Windows.Forms.UserControl
	{
		private ListCell mActiveCell;
		public ListCell ActiveItem;

		public System.Collections.ArrayList Columns;
		public System.Collections.ArrayList Items;
		public int HeaderHeight;
		public int ItemHeight;
		private VScrollBar vScroll;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A null value is ignored. ActiveItem takes the raw value, but a ListCell held in Tag is
		/// used for selection instead. A header cell or the already active cell changes nothing
		/// else. Otherwise the old row and its subitems are deselected, then the new ones are
		/// selected, touching only cells marked Selectable.
		/// </summary>
		public ListCell ActiveCell
		{
			get
			{
				return mActiveCell;
			}
			set
			{
				if( value == null )
					return;
				ActiveItem = value;
				ListCell v = value;
				if( v.Tag is ListCell ) 
					v = (ListCell) v.Tag;
				if (!v.IsHeader && mActiveCell != v ) {
					if( mActiveCell != null ) {
						if( mActiveCell.Selectable ) 
							mActiveCell.Selected = false;
						foreach( ListCell i in mActiveCell.SubItems ) {
							if(i.Selectable) 
								i.Selected = false;
						}
					}
					if( v.Selectable )
						v.Selected = true;
					foreach( ListCell i in v.SubItems ) {
						if( i.Selectable )
							i.Selected = true;
					}
					mActiveCell = v;
				}
			}
		}

		/// <summary>
		/// This is the full content height; for example, a header of 18 plus 5 items of 16 gives
		/// 98.
		/// </summary>
		private int RHeight
		{
			get
			{
				return HeaderHeight + Items.Count * ItemHeight;
			}
		}

		public ListGrid()
		{
			InitializeComponent();
			Columns = new ArrayList();
			Items = new ArrayList();
			HeaderHeight = 18;
			ItemHeight = 16;
			Height = HeaderHeight;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.vScroll = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// vScroll
			// 
			this.vScroll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.vScroll.Location = new System.Drawing.Point(84, 0);
			this.vScroll.Name = "vScroll";
			this.vScroll.Size = new System.Drawing.Size(16, 30);
			this.vScroll.TabIndex = 0;
			this.vScroll.Visible = false;
			this.vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);
			// 
			// TreeGrid
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.vScroll);
			this.Name = "TreeGrid";
			this.Size = new System.Drawing.Size(100, 30);
			this.VisibleChanged += new EventHandler(TreeGrid_VisibleChanged);
			this.Resize += new EventHandler(TreeGrid_Resize);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Places the column right after the existing ones; with widths 50 and 80, a third column
		/// lands at x=130.
		/// </summary>
		public void AddColumn( ListCell Column )
		{
			int offset = 0;
			foreach( ListCell i in Columns )
				offset += i.Width;
			Column.Height = HeaderHeight;
			Column.Location = new Point(offset,0);
			Column.IsHeader = true;
			Columns.Add( Column );
			Controls.Add( Column );
		}

		/// <summary>
		/// Needs Columns[0], plus one more column for each subitem. The row's y is 1 plus the
		/// header height plus the heights of all earlier items, so a header of 18 and two items of
		/// 16 give 51.
		/// </summary>
		public void AddItem( ListCell Item )
		{
			int moffset = 1;
			int offset = 0;

			moffset += ((ListCell)Columns[0]).Height;
			int size = ((ListCell)Columns[0]).Width;
			Item.Width = size;
			Item.Height = ItemHeight;

			foreach( ListCell i in Items ) 
				moffset += i.Height;

			Item.Location = new Point(offset,moffset);
			offset += size;

			// The first row added becomes the active one.
			if( Items.Count == 0 )
				ActiveCell = Item;

			Items.Add( Item );
			Controls.Add( Item );

			int count = 1;
			foreach( ListCell j in Item.SubItems ) {
				size = ((ListCell)Columns[count]).Width;
				j.Width = size;
				j.Height = ItemHeight;
				j.Location = new Point(offset,moffset);
				offset += size;
				Controls.Add( j );
				count++;
			}
			vScroll.Value = 0;
			SetScrolls();
		}

		/// <summary>
		/// Does nothing while the control is hidden. max is the number of rows that cannot fit:
		/// with a parent of 100, a header of 18 and items of 16, (100-18)/16 gives 5 visible rows,
		/// so 12 items give a max of 7. Maximum is set to max+LargeChange-1 because a WinForms
		/// scrollbar can only reach Maximum-LargeChange+1.
		/// </summary>
		public void SetScrolls()
		{
			if( !Visible ) return;
			Height = Math.Min(RHeight,Parent.Height);
			vScroll.Visible = RHeight > Parent.Height;
			if (vScroll.Visible) 
			{
				vScroll.Height = Parent.Height - 4;
				vScroll.Location = new Point(vScroll.Location.X -2 ,vScroll.Location.Y );
				int max = Items.Count - (Parent.Height - HeaderHeight)/ItemHeight;
				if (vScroll.Value > max || vScroll.Maximum != max + vScroll.LargeChange - 1) 
				{
					vScroll.Value = Math.Min( vScroll.Value, max );
					RepositionItems(vScroll.Value,0);
				}
				vScroll.Maximum = max + vScroll.LargeChange - 1;
			}
			else {
				// With no scrollbar, rows are laid out from the top again only if the parent
				// height changed since the last RepositionItems.
				if( Parent.Height != OldPHeight ) RepositionItems(0,0);
			}
		}
		/// <summary>
		/// Works like SetScrolls but skips the visibility check and always lays out the rows again.
		/// </summary>
		public void ResetItems()
		{
			Height = Math.Min(RHeight,Parent.Height);
			vScroll.Visible = RHeight > Parent.Height;
			if (vScroll.Visible) 
			{
				int max = Items.Count - (Parent.Height - HeaderHeight)/ItemHeight;
				vScroll.Value = Math.Min( vScroll.Value, max );
				vScroll.Maximum = max + vScroll.LargeChange - 1;
			}
			else {
				vScroll.Value = 0;
			}
			RepositionItems(vScroll.Value,0);
		}

		/// <summary>
		/// OldVScroll holds the last first-visible row index, which decides whether rows are laid
		/// out top-down or bottom-up.
		/// </summary>
		private int OldVScroll = 0;
		private int OldPHeight = 0;
		/// <summary>
		/// vscroll is the index of the first visible row. At most remain rows are moved, starting
		/// at HeaderHeight. Child indexes start at Columns.Count+1, which puts rows after the
		/// header cells and the scrollbar.
		/// </summary>
		public void RepositionItems( int vscroll, int hscroll )
		{
			int count = -1;
			OldPHeight = Parent.Height;
			Height = Math.Min(RHeight,Parent.Height);
			
			int remain = (Parent.Height - HeaderHeight)/ItemHeight;

			int index = Columns.Count + 1;
			int voffset = HeaderHeight;

			if( OldVScroll >= vscroll ) {
				foreach( ListCell i in Items ) {
					count++;
					if( count >= vscroll ) {
						i.Location = new Point(i.Location.X,voffset);
						SetControl( i, index );
						index++;
						foreach( ListCell j in i.SubItems ) {
							j.Location = new Point(j.Location.X,voffset);
							SetControl( j, index );
							index++;
						}

						voffset += i.Height;
						remain--;
						if( remain == 0 )
							break;
					}
				}
			}
			else {
				// Scrolling forward fills from the bottom slot. With remain 5, a header of 18 and
				// items of 16, row vscroll+4 goes to y=82 and each earlier row goes 16 higher.
				voffset += (remain-1)*ItemHeight;
				for( int i = remain-1; i >= 0; i-- ) {
					ListCell item = (ListCell)Items[i + vscroll];
					item.Location = new Point(item.Location.X,voffset);
					SetControl( item, index + i*Columns.Count );
					int loop = 0;
					foreach( ListCell j in item.SubItems ) {
						loop++;
						j.Location = new Point(j.Location.X,voffset);
						SetControl( j, index + i*Columns.Count + loop );
					}
					voffset -= ItemHeight;
				}
			}

			OldVScroll = vscroll;			

			// Keeps the scrollbar above any row cells that overlap it.
			vScroll.BringToFront();
		}

		/// <summary>
		/// Moves a control to the given z-order index. If the control has no parent, it is added,
		/// moved there, and the control pushed to index+1 is removed. If the index is past the end,
		/// the control is simply appended.
		/// </summary>
		private void SetControl( Control mControl, int index )
		{
			if( index < Controls.Count ) {
				if( mControl.Parent != null ) {
					Controls.SetChildIndex(mControl, index);
				}
				else {
					Controls.Add( mControl );
					Controls.SetChildIndex(mControl, index);
					Controls.RemoveAt( index + 1 );
				}
			}
			else
				Controls.Add( mControl );
		}
		public void ClearItems()
		{
			foreach( ListCell i in Items ) {
				this.Controls.Remove(i);
				foreach( ListCell j in i.SubItems ) {
					this.Controls.Remove(j);						
				}
			}
			Items.Clear();
		}
		/// <summary>
		/// Later columns shift to follow the resized one, and the last column stretches to the
		/// control's right edge. In each row, subitem i sits under column i+1, so the loop starting
		/// at index places the cells after the resized one, starting from its new right edge.
		/// </summary>
		public void SetColumnWidth( int index, int width )
		{
			ListCell column = (ListCell)Columns[index];
			column.Width = width;

			int lastx = column.Location.X + column.Width;
			int lastx2 = lastx;
			
			for( int i = index+1; i < Columns.Count; i++ ) {
				column = (ListCell)Columns[i];
				if( i == Columns.Count - 1 )
					column.Width = this.Width - lastx;
				column.Location = new Point( lastx, column.Location.Y );
				lastx += column.Width;
			}

			foreach( ListCell item in Items ) {
				if(index == 0)
					item.Width = width;
				else
				{
					ListCell subitem =(ListCell)item.SubItems[index-1];
					subitem.Width = width;
				}

				lastx = lastx2;
				for( int i = index; i < item.SubItems.Count; i++ ) {

					ListCell subitem = (ListCell)item.SubItems[i];
					if(i ==item.SubItems.Count-1)
						subitem.Width = this.Width - lastx;

					subitem.Location = new Point( lastx, subitem.Location.Y );
					lastx += subitem.Width;
				}
			}

		}

		/// <summary>
		/// Returns the widest TextWidth among the header and that column's cells, and never less
		/// than 10.
		/// </summary>
		public int GetColumnTextWidth( int index )
		{
			int width = 10;
			ListCell column = (ListCell)Columns[index];

			if( column.TextWidth > width )
				width = column.TextWidth;
            
			foreach( ListCell item in Items ) {

				if(index == 0)
				{
					if( item.TextWidth > width )
						width = item.TextWidth;
				}
				else
				{	
					ListCell subitem = (ListCell)item.SubItems[index -1];
					if( subitem.TextWidth > width )
						width = subitem.TextWidth;
				}
			}

			return width;
		}

		public void SetColumns()
		{
			TreeGrid_Resize(null,null);
		}


		public void RaiseDoubleClick( EventArgs e )
		{
			OnDoubleClick(e);
		}
		public void RaiseClick( EventArgs e )
		{
			OnClick(e);
		}
		/// <summary>
		/// Only works while the scrollbar shows. Arrow keys move one row and page keys move remain
		/// rows, clamped to 0..max. For example, value 6 with PageDown and remain 5 gives 11, which
		/// clamps to 7.
		/// </summary>
		public void ProcessKey(Keys keyData)
		{
			if( !vScroll.Visible ) return;
			int remain = (Parent.Height - HeaderHeight)/ItemHeight;
			int max = Items.Count - remain;

			int val = vScroll.Value;

			switch( keyData ) {
				case Keys.Down :
					val += 1;
					break;
				case Keys.Up :
					val -= 1;
					break;
				case Keys.PageUp :
					val -= remain;
					break;
				case Keys.PageDown :
					val += remain;
					break;
				case Keys.Left :
					break;
				case Keys.Right :
					break;
			}

			val = Math.Max( val,0);
			val = Math.Min( val, max);

			if( val != vScroll.Value ) {
				vScroll.Value = val;
				RepositionItems(vScroll.Value,0);
			}
		}


		/// <summary>
		/// Gives the last column whatever width the others leave, never below 0. A 300-wide control
		/// with columns of 100 and 80 leaves 120.
		/// </summary>
		private void TreeGrid_Resize(object sender, EventArgs e)
		{
			int width = this.Width;
			int i = 0;
			foreach( ListCell column in Columns) {
				if( i < Columns.Count-1 )
					width -= column.Width;	
				i++;
			}
			if( width < 0 )
				width = 0;
			if(i > 0)
				SetColumnWidth( i-1, width );
		}

		private void TreeGrid_VisibleChanged(object sender, EventArgs e)
		{
			if( Visible ) {
				SetScrolls();
				Select();
				Focus();
			}
		}
	
		/// <summary>
		/// Lays out again only when NewValue differs from the current Value.
		/// </summary>
		private void vScroll_Scroll(object sender, ScrollEventArgs e)
		{
			if( vScroll.Value != e.NewValue ) {
				RepositionItems(e.NewValue,0);
			}		
		}

		/// <summary>
		/// A standard wheel notch of 120 gives 3 rows. A negative delta scrolls down as far as
		/// Maximum-LargeChange+1, and a positive one scrolls up as far as 0.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			int val = e.Delta /40;
			if (!vScroll.Visible) return;


			int oldscroll = vScroll.Value;
			
			if( val < 0 ) {
				int max = vScroll.Maximum - vScroll.LargeChange + 1;
				if( vScroll.Value < max )
					vScroll.Value = Math.Min( vScroll.Value - val, max);
				
			}
			if( val > 0 && vScroll.Value > 0) {
				vScroll.Value = Math.Max( vScroll.Value - val, 0);
			}


			if( vScroll.Value != oldscroll ) {
				RepositionItems(vScroll.Value,0);
			}
		}
	}
}
