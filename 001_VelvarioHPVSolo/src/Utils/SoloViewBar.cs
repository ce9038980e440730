/*
 * Draws a vertical bar of icon-and-caption items that scrolls one item at a time, using an inner
 * ListView only as the source of the items and of their slot bounds. OnPaint draws the items from
 * ListViewItemStart onward into the slots of items 0, 1, 2 and so on, and picks each icon variant
 * from the item's Focused (hover) and Selected flags. The mouse handlers set those flags, change
 * the cursor and report a click through ItemNameSelected. Pressing a scroll arrow moves one step
 * and starts a timer that repeats DoScroll until the button is released. GetScrollButtonsStatus
 * works out how many slots fit and which arrows show, so it runs again after each change to
 * ListViewItemStart or to the size.
 */
using System;


using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Velvario.HPV_Solo.Utils
{
	public class SoloViewBar : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imglstListView;
		/// <summary>
		/// Besides giving the arrow buttons' width and height, this value also serves in OnPaint as
		/// the 0–15 mask on image indices.
		/// </summary>
		const int SCROLL_BUTTON_SIZE = 15;
		private System.Windows.Forms.ListView _FakeListView;
		private System.Windows.Forms.ListView.ListViewItemCollection _Items;
		bool HasScrollUp;
		bool HasScrollDown;
		Rectangle RectScrollUp;
		Rectangle RectScrollDown;
		/// <summary>
		/// Index of the item drawn in the top slot; Resize sets it back to 0 and DoScroll keeps it
		/// between 0 and Items.Count minus the visible count.
		/// </summary>
		public int ListViewItemStart;
		int ListViewVisibileItemsNumber;
		/// <summary>
		/// -1 scrolls up, 1 scrolls down, 0 stops; DoScroll reads it on each press and each timer
		/// tick.
		/// </summary>
		int Direction;
		private System.Drawing.Color _BackgroundColor;
		private System.Drawing.Color _TextColor;
		private System.Drawing.Color _TextHoverColor;
		private System.Drawing.Color _ItemColor;
		private System.Drawing.Color _ItemHoverColor;
		private System.Windows.Forms.Timer tmrMouseDown;
		private System.Drawing.Color _TextSelectedColor;
		private System.Drawing.Color _ItemSelectedColor;

		public ListView.ListViewItemCollection Items
		{
			get
			{
				return _Items;
			}
		}

		public Color BackgroundColor
		{
			get
			{
				return _BackgroundColor;
			}
			set
			{
				_BackgroundColor = value;
			}
		}

		public Color TextColor
		{
			get
			{
				return _TextColor;
			}
			set
			{
				_TextColor = value;
			}
		}

		public Color TextHoverColor
		{
			get
			{
				return _TextHoverColor;
			}
			set
			{
				_TextHoverColor = value;
			}
		}

		public Color TextSelectedColor
		{
			get
			{
				return _TextSelectedColor;
			}
			set
			{
				_TextSelectedColor = value;
			}
		}

		public Color ItemColor
		{
			get
			{
				return _ItemColor;
			}
			set
			{
				_ItemColor = value;
			}
		}

		public Color ItemHoverColor
		{
			get
			{
				return _ItemHoverColor;
			}
			set
			{
				_ItemHoverColor = value;
			}
		}
		public Color ItemSelectedColor
		{
			get
			{
				return _ItemSelectedColor;
			}
			set
			{
				_ItemSelectedColor = value;
			}
		}

		public ImageList LargeImageList
		{
			get
			{
				return _FakeListView.LargeImageList;
			}
			set
			{
				// Painting reads item.ImageList, so all three lists get the same image list
				// whichever view the inner ListView is in.
				_FakeListView.LargeImageList = value;
				_FakeListView.SmallImageList = value;
				_FakeListView.StateImageList = value;
			}
		}


		public SoloViewBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The control paints everything itself, double-buffered, and ResizeRedraw repaints the
			// whole area on each resize.
			this.SetStyle(ControlStyles.UserPaint|ControlStyles.ResizeRedraw|ControlStyles.Selectable |ControlStyles
				.AllPaintingInWmPaint|ControlStyles.DoubleBuffer,true);
			// Must come first: it assigns _Items, which GetScrollButtonsStatus reads through Items
			// and which is null until then.
			SetCorectXPColors();
			SetScrollButtonRects();
			GetScrollButtonsStatus();
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoloViewBar));
			this._FakeListView = new System.Windows.Forms.ListView();
			this.imglstListView = new System.Windows.Forms.ImageList(this.components);
			this.tmrMouseDown = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// _FakeListView
			// 
			this._FakeListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FakeListView.Location = new System.Drawing.Point(0, 0);
			this._FakeListView.MultiSelect = false;
			this._FakeListView.Name = "_FakeListView";
			this._FakeListView.Size = new System.Drawing.Size(80, 456);
			this._FakeListView.TabIndex = 0;
			this._FakeListView.UseCompatibleStateImageBehavior = false;
			// 
			// imglstListView
			// 
			this.imglstListView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstListView.ImageStream")));
			this.imglstListView.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstListView.Images.SetKeyName(0, "");
			this.imglstListView.Images.SetKeyName(1, "");
			// 
			// tmrMouseDown
			// 
			this.tmrMouseDown.Tick += new System.EventHandler(this.tmrMouseDown_Tick);
			// 
			// SoloViewBar
			// 
			this.Name = "SoloViewBar";
			this.Size = new System.Drawing.Size(80, 456);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SoloViewBar_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SoloViewBar_MouseMove);
			this.Resize += new System.EventHandler(this.SoloViewBar_Resize);
			this.MouseLeave += new System.EventHandler(this.SoloViewBar_MouseLeave);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SoloViewBar_MouseUp);
			this.ResumeLayout(false);

		}
		#endregion

		public void SetCorectXPColors()
		{
			// Besides the colours, this takes Items from the inner ListView (whose layout gives the
			// item bounds), so it must run before anything reads Items.
			_Items = _FakeListView.Items;
			_BackgroundColor = XPTheme.SystemColors_ControlDark;
			_TextColor = XPTheme.SystemColors_ActiveCaptionText;
			_ItemColor = XPTheme.SystemColors_SelectedItemViewBar;
			_TextHoverColor = XPTheme.SystemColors_ActiveCaptionText;
			_ItemHoverColor = XPTheme.SystemColors_OverItemViewBar;
			_TextSelectedColor = XPTheme.SystemColors_ActiveCaptionText;
			_ItemSelectedColor = XPTheme.SystemColors_SelectedItemViewBar;
		}

		public void CorrectItem2DCoordinates()
		{
			//nothing at the moment
		}

		private void SetScrollButtonRects()
		{
			//cacluate the location of the scroll up/down button based on the size of the control
			int ButtonDistFromBorders = 4;
			Rectangle rect = ClientRectangle;
			// Up arrow in the top-right corner, down arrow in the bottom-right corner, each 4 px
			// in from the edges; for an 80×456 client area they sit at (61,4) and (61,437).
			RectScrollUp = new Rectangle(rect.Width - SCROLL_BUTTON_SIZE - ButtonDistFromBorders,
				ButtonDistFromBorders, 
				SCROLL_BUTTON_SIZE,
				SCROLL_BUTTON_SIZE);
			RectScrollDown = new Rectangle(rect.Width - SCROLL_BUTTON_SIZE - ButtonDistFromBorders,
				rect.Height - SCROLL_BUTTON_SIZE - ButtonDistFromBorders,
				SCROLL_BUTTON_SIZE,
				SCROLL_BUTTON_SIZE);
		}

		public void GetScrollButtonsStatus()
		{
			// Row height is item 1's top edge, since item 0 starts at 0; with fewer than two
			// items, or a top of 0, it falls back to 68.
			int ItemHeight = 68;
			if(Items.Count > 1)
			{
				Rectangle rect = (Rectangle)Items[1].Bounds;
				ItemHeight = rect.Y;
			}
			if(ItemHeight == 0)
			{
				ItemHeight = 68;
			}
			// For example, 456 / 68 gives 6 whole slots; the remainder is dropped.
			ListViewVisibileItemsNumber = ClientRectangle.Height / ItemHeight;
		
			//update scroll down/up status based on ListViewVisibileItemsNumber
			if(ListViewItemStart > 0)
			{
				HasScrollUp = true;
			}
			else
			{
				HasScrollUp = false;
			}
			// With 9 items, a start of 0 and 6 slots, 9 > 6 shows the down arrow; a start of 3
			// gives 9 > 9, false, so the arrow is hidden.
			if(Items.Count > (ListViewItemStart + ListViewVisibileItemsNumber))
			{
				HasScrollDown = true;
			}
			else
			{
				HasScrollDown = false;
			}
		}

		public delegate void DelegateItemNameSelected(String Name, object Tag);

		/// <summary>
		/// Occurs when an Item is clicked
		/// </summary>
		public event DelegateItemNameSelected ItemNameSelected;

		public void RaiseItemNameSelected(String Name, Object Tag)
		{
			if(ItemNameSelected != null)
			{
				ItemNameSelected(Name, Tag);
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			//Graphics object
			Graphics g = e.Graphics;
			//Client coordinates
			Rectangle BoundsRect = ClientRectangle;
			BoundsRect.Inflate(-1, -1);
			//Fill client area
			g.FillRectangle(new SolidBrush(_BackgroundColor), BoundsRect);

			//get the item height
			int ItemHeight = 68;
			if(Items.Count > 1)
			{
				Rectangle rect = (Rectangle)Items[1].Bounds;
				ItemHeight = rect.Y;
			}
			//get the controls width
			Rectangle rectControl = Bounds;
			int controlWidth = rectControl.Width;
			int mOffset = 9;

			//Print visible items
			for(int i = ListViewItemStart; i< Items.Count; i++)
			{
				ListViewItem item = (ListViewItem)Items[i];
				// The item is drawn at the bounds of the item ListViewItemStart places earlier, so
				// with a start of 2, item 2 lands in slot 0.
				ListViewItem DestItem = (ListViewItem)Items[i - ListViewItemStart];
				//get actual item position

				Pen p = new Pen(Color.Black, 1);

				StringFormat DrawFormat = new StringFormat();
				DrawFormat.Alignment = StringAlignment.Center;
				// The texts are the View menu's (More Views keeps its access key): no "&" is drawn.
				DrawFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
				DrawFormat.Trimming = StringTrimming.EllipsisCharacter;
				DrawFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;

				// Each item needs an ImageList and a valid ImageIndex here, or this lookup fails.
				Image img = item.ImageList.Images[item.ImageIndex];

				//DrawingArea
				int imageXLocation = 1 + (controlWidth - img.Width) / 2;
				// The icon is centred horizontally: for an 80 px control and a 32 px image, x is 1
				// + 24 = 25. It sits 9 px below the slot's top.
				Rectangle imageDrawArea =
					new Rectangle(imageXLocation, DestItem.Bounds.Top + mOffset, img.Width, img.Height);
				Rectangle insideBoxArea =
					new Rectangle(imageDrawArea.X - 4, imageDrawArea.Y - 4,
						imageDrawArea.Width + 7, imageDrawArea.Height + 7);
				// The caption fills the rest of the row below the box around the icon, 5 px in
				// from each side.
				Rectangle textDrawArea =
					new Rectangle(5, insideBoxArea.Y + insideBoxArea.Height + 2,
						controlWidth - 10, ItemHeight - (insideBoxArea.Height + 2));

				//draw item
				g.DrawString(item.Text, item.Font, new SolidBrush(_TextColor), textDrawArea, DrawFormat);

				// The low four bits pick the icon; 16 is added for hover and 32 for selected, so
				// ImageIndex 3 draws 3, 19 or 35. The image list needs those variants at these
				// offsets.
				int imageIndex = item.ImageIndex & SCROLL_BUTTON_SIZE;
				if(item.Focused)
				{
					imageIndex = (item.ImageIndex & SCROLL_BUTTON_SIZE) | 16;
				}
				else if(item.Selected)
				{
					imageIndex = (item.ImageIndex & SCROLL_BUTTON_SIZE) | 32;
				}
				item.ImageList.Draw(g, imageDrawArea.Left, imageDrawArea.Top, imageIndex);
			}//next item

			//draw control border
			ControlPaint.DrawBorder3D(g, BoundsRect, Border3DStyle.SunkenInner);
			ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.SunkenInner);

			//Draw Scroll buttons
			int iw = 7;
			int ih = 4;
			if(HasScrollUp)
			{
				Image img = imglstListView.Images[0];
				//Draw ScrollUp
				g.FillRectangle(SystemBrushes.Control, RectScrollUp);
				ControlPaint.DrawBorder3D(g, RectScrollUp, Border3DStyle.RaisedInner);
				// The 7×4 arrow image is centred in the 15×15 button at offset (4,5).
				g.DrawImage(img, RectScrollUp.X + ((SCROLL_BUTTON_SIZE - iw) / 2), RectScrollUp.Y + ((SCROLL_BUTTON_SIZE - ih) / 2), iw, ih);
			}
			if(HasScrollDown)
			{
				//Draw ScrollDown
				Image img = imglstListView.Images[1];
				g.FillRectangle(SystemBrushes.Control, RectScrollDown);
				ControlPaint.DrawBorder3D(g, RectScrollDown, Border3DStyle.RaisedInner);
				g.DrawImage(img, RectScrollDown.X + ((SCROLL_BUTTON_SIZE - iw) / 2), RectScrollDown.Y + ((SCROLL_BUTTON_SIZE - ih) / 2), iw, ih);
			}
			// The flags are recomputed after drawing, so a change shows on the next paint.
			GetScrollButtonsStatus();
		}
		private void SoloViewBar_Resize(object sender, System.EventArgs e)
		{
			// A size change alters how many slots fit, so scrolling starts over from the first
			// item.
			ListViewItemStart = 0;
			SetScrollButtonRects();
			GetScrollButtonsStatus();
			CorrectItem2DCoordinates();
			Invalidate();
		}

		private void SoloViewBar_MouseLeave(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in Items)
			{
				// Focused serves as the hover flag that OnPaint and MouseDown read, so leaving the
				// control clears every highlight.
				item.Focused = false;
			}
			Invalidate();
		}

		private void SoloViewBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point p = PointToClient(MousePosition);
			bool HoverItemFound = false;
			foreach(ListViewItem item in Items)
			{
				item.Focused = false;
			}
			// Arrows are tested first and only while shown, so they take priority over any item
			// under them.
			if(HasScrollUp && RectScrollUp.Contains(p))
			{
				Cursor = Cursors.Hand;
				HoverItemFound = true;
			}
			else if(HasScrollDown && RectScrollDown.Contains(p))
			{
				Cursor = Cursors.Hand;
				HoverItemFound = true;
			}
			else		//iterate items
			{
				for(int i = 0; i < Items.Count; ++i)
				{
					// Bounds are the unscrolled slot positions, so the slot i found here maps to
					// the drawn item i + ListViewItemStart; a slot with no item past the end stops
					// the search.
					if(Items[i].Bounds.Contains(p))
					{
						//check to see if we can go that far
						if(i + ListViewItemStart >= Items.Count) break;
						Items[i+ListViewItemStart].Focused = true;
						Cursor = Cursors.Hand;
						HoverItemFound = true;
						break;
					}
				}
			}//next item
			if(!HoverItemFound) Cursor = Cursors.Default;
			Invalidate();
		}

		private void SoloViewBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left) return;
			Point p = PointToClient(MousePosition);
			if(HasScrollUp && RectScrollUp.Contains(p))
			{
				Direction = -1;
				DoScroll();
				// One step happens at once; the timer then repeats the step while the button is
				// held, until MouseUp stops it.
				if(!tmrMouseDown.Enabled)
				{
					tmrMouseDown.Start();
				}
			}
			else if(HasScrollDown && RectScrollDown.Contains(p))
			{
				Direction = 1;
				DoScroll();
				if(!tmrMouseDown.Enabled)
				{
					tmrMouseDown.Start();
				}
			}
			else		//iterate items
			{
				// Stops any auto-scroll left running before an item is chosen.
				SoloViewBar_MouseUp(sender, e);
				// Nothing is selected or reported unless Global.app.mFile is set and mppIsOpen is
				// true.
				if(Global.app.mFile == null || Global.app.mppIsOpen == false) return;
				for(int i = 0; i < Items.Count; ++i)
				{
					// The hovered item, marked by MouseMove, is the one clicked; only the first
					// such item is selected and reported with its Text and Tag.
					if(Items[i].Focused)
					{
						Items[i].Selected = true;
						RaiseItemNameSelected(Items[i].Text, Items[i].Tag);
						break;
					}
				}
			}//next item
		}

		private void SoloViewBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left) return;
			if(tmrMouseDown.Enabled)
			{
				tmrMouseDown.Stop();
				tmrMouseDown.Enabled = false;
				// After a release, the first repeat of the next press waits 250 ms;
				// tmrMouseDown_Tick then shortens it to 100 ms.
				tmrMouseDown.Interval = 250;
				Direction = 0;
			}
		}

		private void tmrMouseDown_Tick(object sender, System.EventArgs e)
		{
			//keep scrolling while the scroll button is held down
			DoScroll();
			tmrMouseDown.Interval = 100;
		}

		private void DoScroll()
		{
			// Direction 0 does nothing, and each branch changes nothing at its limit, so extra
			// ticks at an end are harmless.
			if(Direction == -1)
			{
				//scroll up
				if(ListViewItemStart > 0)
				{
					ListViewItemStart--;
					GetScrollButtonsStatus();
					Invalidate();
				}
			}
			else if(Direction == 1)
			{
				//scroll down
				if(Items.Count > (ListViewItemStart + ListViewVisibileItemsNumber))
				{
					ListViewItemStart++;
					GetScrollButtonsStatus();
					Invalidate();
				}
			}
		}
	}
}
