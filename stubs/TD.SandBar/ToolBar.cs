// Replacement, written for this project, of the TD.SandBar toolbar and menu library: the toolbar, on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	public class ToolBarItemEventArgs : EventArgs
	{
		readonly ToolbarItemBase mItem;

		public ToolBarItemEventArgs( ToolbarItemBase item )
		{
			mItem = item;
		}

		public ToolbarItemBase Item
		{
			get { return mItem; }
		}
	}

	/// <summary>
	/// A toolbar: a strip of buttons, combo boxes and drop-down menus, ended by its options
	/// drop-down, which offers "Add or Remove Buttons" (each item shown or hidden).
	/// </summary>
	public class ToolBar : Control, IItemHost, IBar
	{
		public delegate void ButtonClickEventHandler( object sender, ToolBarItemEventArgs e );

		public event ButtonClickEventHandler ButtonClick;

		readonly ToolStrip mStrip = new ToolStrip();
		readonly ToolStripDropDownButton mOptions = new ToolStripDropDownButton();
		readonly ToolStripMenuItem mAddRemove = new ToolStripMenuItem();
		readonly ToolStripMenuItem mButtons = new ToolStripMenuItem();
		readonly ToolbarItemBaseCollection mItems;
		ImageList mImageList;
		int mDockLine;
		bool mVisible = true;

		public ToolBar()
		{
			mItems = new ToolbarItemBaseCollection( this );
			mStrip.Dock = DockStyle.Fill;
			mStrip.GripStyle = ToolStripGripStyle.Hidden;
			mStrip.CanOverflow = false;
			mStrip.Layout += delegate { if ( Parent != null ) Parent.PerformLayout(); };
			mOptions.ToolTipText = SandBarLanguage.ToolbarOptionsText;
			mAddRemove.Text = SandBarLanguage.AddRemoveButtonsText;
			mOptions.DropDownItems.Add( mAddRemove );
			mAddRemove.DropDownItems.Add( mButtons );
			mOptions.DropDownOpening += delegate
			{
				mOptions.ToolTipText = SandBarLanguage.ToolbarOptionsText;
				mAddRemove.Text = SandBarLanguage.AddRemoveButtonsText;
			};
			mAddRemove.DropDownOpening += delegate { FillButtonList(); };
			mStrip.Items.Add( mOptions );
			Controls.Add( mStrip );
		}

		public ToolbarItemBaseCollection Items
		{
			get { return mItems; }
		}

		public ImageList ImageList
		{
			get { return mImageList; }
			set
			{
				mImageList = value;
				foreach ( ToolbarItemBase item in mItems )
					item.RefreshImages();
			}
		}

		/// <summary>
		/// The row of its ToolBarContainer the bar sits on; rows are laid out in this order.
		/// </summary>
		public int DockLine
		{
			get { return mDockLine; }
			set
			{
				mDockLine = value;
				if ( Parent != null ) Parent.PerformLayout();
			}
		}

		public Guid Guid { get; set; }

		/// <summary>
		/// The bar's own state (shown or hidden), whatever the state of its form.
		/// </summary>
		public new bool Visible
		{
			get { return mVisible; }
			set
			{
				mVisible = value;
				base.Visible = value;
			}
		}

		internal void OnButtonClick( ToolbarItemBase item )
		{
			if ( ButtonClick != null ) ButtonClick( this, new ToolBarItemEventArgs( item ) );
		}

		/// <summary>
		/// One checked entry per item (its text, else its tooltip); a click shows or hides it.
		/// </summary>
		void FillButtonList()
		{
			mButtons.Text = Text;
			mButtons.DropDownItems.Clear();
			foreach ( ToolbarItemBase item in mItems )
			{
				ToolbarItemBase target = item;
				string label = string.IsNullOrEmpty( item.Text ) ? item.ToolTipText : item.Text;
				ToolStripMenuItem entry = new ToolStripMenuItem( label, item.mItem.Image );
				entry.Checked = item.Visible;
				entry.Click += delegate { target.Visible = !target.Visible; };
				mButtons.DropDownItems.Add( entry );
			}
		}

		void IItemHost.ItemsChanged()
		{
			mItems.FillStrip( mStrip.Items );
			mStrip.Items.Add( mOptions );
		}

		ImageList IItemHost.Images
		{
			get { return mImageList; }
		}

		int IBar.Line
		{
			get { return mDockLine; }
		}

		bool IBar.Shown
		{
			get { return mVisible; }
		}

		Size IBar.BarSize( bool vertical, int room )
		{
			ToolStripLayoutStyle style = vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
			if ( mStrip.LayoutStyle != style ) mStrip.LayoutStyle = style;
			return mStrip.GetPreferredSize( Size.Empty );
		}

		void IBar.SetRenderer( ToolStripRenderer renderer )
		{
			mStrip.Renderer = renderer;
		}
	}
}
