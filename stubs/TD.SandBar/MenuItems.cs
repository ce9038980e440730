// Replacement, written for this project, of the TD.SandBar toolbar and menu library: menu items, on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	public class MenuPopupEventArgs : EventArgs
	{
	}

	/// <summary>
	/// An item with a menu of its own; BeforePopup is raised before that menu opens.
	/// </summary>
	public abstract class MenuItemBase : ToolbarItemBase, IItemHost
	{
		public delegate void BeforePopupEventHandler( object sender, MenuPopupEventArgs e );

		public event BeforePopupEventHandler BeforePopup;

		readonly MenuItemBaseCollection mItems;

		protected MenuItemBase( ToolStripItem item ) : base( item )
		{
			mItems = new MenuItemBaseCollection( this );
			ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
			if ( dropDownItem != null )
				dropDownItem.DropDownOpening += delegate { OnBeforePopup(); };
		}

		public MenuItemBaseCollection Items
		{
			get { return mItems; }
		}

		/// <summary>
		/// Where the items are shown.
		/// </summary>
		internal virtual ToolStripItemCollection ChildStripItems
		{
			get { return ( (ToolStripDropDownItem) mItem ).DropDownItems; }
		}

		void IItemHost.ItemsChanged()
		{
			// An item that never had items gets no drop-down (and no arrow).
			ToolStripDropDownItem dropDownItem = mItem as ToolStripDropDownItem;
			if ( mItems.Count == 0 && dropDownItem != null && !dropDownItem.HasDropDownItems ) return;
			mItems.FillStrip( ChildStripItems );
		}

		ImageList IItemHost.Images
		{
			get { return FindImages(); }
		}

		internal override void RefreshImages()
		{
			base.RefreshImages();
			foreach ( ToolbarItemBase item in mItems )
				item.RefreshImages();
		}

		internal void OnBeforePopup()
		{
			if ( BeforePopup != null ) BeforePopup( this, new MenuPopupEventArgs() );
		}

		internal void CopyMenuTo( MenuItemBase clone )
		{
			CopyTo( clone );
			clone.BeforePopup = BeforePopup;
		}
	}

	/// <summary>
	/// A command of a menu, which may hold a submenu.
	/// </summary>
	public class MenuButtonItem : MenuItemBase
	{
		bool mChecked;
		Shortcut mShortcut;

		public MenuButtonItem() : base( new ToolStripMenuItem() )
		{
		}

		public MenuButtonItem( string text, EventHandler activate ) : this()
		{
			Text = text;
			Activate += activate;
		}

		public bool Checked
		{
			get { return mChecked; }
			set
			{
				mChecked = value;
				( (ToolStripMenuItem) mItem ).Checked = value;
			}
		}

		/// <summary>
		/// The key that activates the item (shown beside its text) while its form has the focus.
		/// </summary>
		public Shortcut Shortcut
		{
			get { return mShortcut; }
			set
			{
				mShortcut = value;
				( (ToolStripMenuItem) mItem ).ShortcutKeys = (Keys) value;
				// Mono's Windows Forms takes up a menu item's shortcut key when the item is added
				// to its menu, so the menu is filled again.
				Changed();
			}
		}

		/// <summary>
		/// The menu that holds the item, or null.
		/// </summary>
		public MenuItemBase Parent
		{
			get { return mCollection == null ? null : mCollection.Host as MenuItemBase; }
		}

		/// <summary>
		/// A new item like this one, with the same handlers and copies of its items.
		/// </summary>
		public MenuButtonItem CloneItem()
		{
			MenuButtonItem clone = new MenuButtonItem();
			CopyMenuTo( clone );
			clone.Checked = mChecked;
			clone.Shortcut = mShortcut;
			foreach ( MenuButtonItem item in Items )
				clone.Items.Add( item.CloneItem() );
			return clone;
		}
	}

	/// <summary>
	/// A top-level menu of a MenuBar.
	/// </summary>
	public class MenuBarItem : MenuItemBase
	{
		bool mMdiWindowList;

		public MenuBarItem() : base( new ToolStripMenuItem() )
		{
		}

		/// <summary>
		/// When set, the menu lists the MDI child windows of the bar's form.
		/// </summary>
		public bool MdiWindowList
		{
			get { return mMdiWindowList; }
			set
			{
				mMdiWindowList = value;
				Changed();
			}
		}
	}

	/// <summary>
	/// A menu kept in a MenuBar but not shown on it: it pops up where it is shown.
	/// </summary>
	public class ContextMenuBarItem : MenuItemBase
	{
		internal readonly ContextMenuStrip mMenu = new ContextMenuStrip();

		public ContextMenuBarItem() : base( null )
		{
			mMenu.Opening += delegate { OnBeforePopup(); };
		}

		internal override ToolStripItemCollection ChildStripItems
		{
			get { return mMenu.Items; }
		}

		/// <summary>
		/// Shows the menu at a point in the control's client coordinates.
		/// </summary>
		public void Show( Control control, Point position )
		{
			mMenu.Show( control, position );
		}

		/// <summary>
		/// Shows the menu at a point on the screen.
		/// </summary>
		public void ShowIndependent( Point position )
		{
			mMenu.Show( position );
		}
	}

	/// <summary>
	/// A toolbar button that drops down a menu.
	/// </summary>
	public class DropDownMenuItem : MenuItemBase
	{
		public DropDownMenuItem() : base( new ToolStripDropDownButton() )
		{
		}
	}
}
