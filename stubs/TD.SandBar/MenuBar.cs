// Replacement, written for this project, of the TD.SandBar toolbar and menu library: the menu bar, on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// The menu bar of a form: its MenuBarItems are shown on a MenuStrip (whose menu items'
	/// shortcut keys work while the form has the focus); its ContextMenuBarItems pop up when shown.
	/// </summary>
	public class MenuBar : Control, IItemHost, IBar
	{
		readonly MenuStrip mStrip = new MenuStrip();
		readonly ToolbarItemBaseCollection mItems;
		ImageList mImageList;
		Form mOwnerForm;
		ToolStripRenderer mRenderer;

		public MenuBar()
		{
			mItems = new ToolbarItemBaseCollection( this );
			mStrip.Dock = DockStyle.Fill;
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

		public Guid Guid { get; set; }

		/// <summary>
		/// The form whose main menu this bar is (Alt and the access keys reach it).
		/// </summary>
		public Form OwnerForm
		{
			get { return mOwnerForm; }
			set
			{
				mOwnerForm = value;
				if ( value != null ) value.MainMenuStrip = mStrip;
			}
		}

		void IItemHost.ItemsChanged()
		{
			mItems.FillStrip( mStrip.Items );
			mStrip.MdiWindowListItem = null;
			foreach ( ToolbarItemBase item in mItems )
			{
				MenuBarItem menu = item as MenuBarItem;
				if ( menu != null && menu.MdiWindowList ) mStrip.MdiWindowListItem = (ToolStripMenuItem) menu.mItem;
				ContextMenuBarItem context = item as ContextMenuBarItem;
				if ( context != null && mRenderer != null ) context.mMenu.Renderer = mRenderer;
			}
		}

		ImageList IItemHost.Images
		{
			get { return mImageList; }
		}

		int IBar.Line
		{
			get { return 0; }
		}

		bool IBar.Shown
		{
			get { return true; }
		}

		/// <summary>
		/// The menu bar takes the room left on its row.
		/// </summary>
		Size IBar.BarSize( bool vertical, int room )
		{
			ToolStripLayoutStyle style = vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
			if ( mStrip.LayoutStyle != style ) mStrip.LayoutStyle = style;
			Size preferred = mStrip.GetPreferredSize( Size.Empty );
			return vertical ? new Size( preferred.Width, Math.Max( room, 0 ) ) : new Size( Math.Max( room, 0 ), preferred.Height );
		}

		void IBar.SetRenderer( ToolStripRenderer renderer )
		{
			mRenderer = renderer;
			mStrip.Renderer = renderer;
			foreach ( ToolbarItemBase item in mItems )
			{
				ContextMenuBarItem context = item as ContextMenuBarItem;
				if ( context != null ) context.mMenu.Renderer = renderer;
			}
		}
	}
}
