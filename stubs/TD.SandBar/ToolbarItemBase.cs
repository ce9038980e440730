// Replacement, written for this project, of the TD.SandBar toolbar and menu library: items and their collections, on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// What holds a collection of items: a bar or a menu item. It is told when its items change
	/// and gives the image list the items take their ImageIndex from.
	/// </summary>
	internal interface IItemHost
	{
		void ItemsChanged();
		ImageList Images { get; }
	}

	/// <summary>
	/// An item of a toolbar or menu, shown through one Windows Forms ToolStripItem.
	/// </summary>
	public abstract class ToolbarItemBase
	{
		/// <summary>The Windows Forms item that shows this one; null for a context menu.</summary>
		internal readonly ToolStripItem mItem;
		internal ToolbarItemBaseCollection mCollection;
		string mText;
		string mToolTipText;
		bool mEnabled = true;
		bool mVisible = true;
		bool mBeginGroup;
		int mImageIndex = -1;
		ImageList mShownList;
		int mShownIndex = -1;

		public event EventHandler Activate;

		protected ToolbarItemBase( ToolStripItem item )
		{
			mItem = item;
			if ( mItem != null )
				mItem.Click += delegate { OnClick(); };
		}

		public string Text
		{
			get { return mText; }
			set
			{
				mText = value;
				if ( mItem != null ) mItem.Text = value;
			}
		}

		public string ToolTipText
		{
			get { return mToolTipText; }
			set
			{
				mToolTipText = value;
				if ( mItem != null ) mItem.ToolTipText = value;
			}
		}

		public bool Enabled
		{
			get { return mEnabled; }
			set
			{
				mEnabled = value;
				if ( mItem != null ) mItem.Enabled = value;
			}
		}

		/// <summary>
		/// The item's own state, whatever the state of its bar.
		/// </summary>
		public bool Visible
		{
			get { return mVisible; }
			set
			{
				mVisible = value;
				if ( mItem != null ) mItem.Available = value;
				Changed();
			}
		}

		/// <summary>
		/// A separator is shown before the item when an item is shown before it.
		/// </summary>
		public bool BeginGroup
		{
			get { return mBeginGroup; }
			set
			{
				mBeginGroup = value;
				Changed();
			}
		}

		/// <summary>
		/// Index into the ImageList of the bar that holds the item (through its menus).
		/// </summary>
		public int ImageIndex
		{
			get { return mImageIndex; }
			set
			{
				mImageIndex = value;
				RefreshImages();
			}
		}

		public object Tag { get; set; }

		internal void Changed()
		{
			if ( mCollection != null ) mCollection.Host.ItemsChanged();
		}

		internal ImageList FindImages()
		{
			return mCollection == null ? null : mCollection.Host.Images;
		}

		internal virtual void RefreshImages()
		{
			if ( mItem == null ) return;
			ImageList list = FindImages();
			if ( list == mShownList && mImageIndex == mShownIndex ) return;
			mShownList = list;
			mShownIndex = mImageIndex;
			mItem.Image = ( list != null && mImageIndex >= 0 && mImageIndex < list.Images.Count ) ? list.Images[ mImageIndex ] : null;
		}

		internal virtual void OnClick()
		{
			PerformActivate();
		}

		internal void PerformActivate()
		{
			if ( Activate != null ) Activate( this, EventArgs.Empty );
		}

		/// <summary>
		/// Copies the shown state and the Activate handlers to a new item.
		/// </summary>
		internal void CopyTo( ToolbarItemBase clone )
		{
			clone.Text = mText;
			clone.ToolTipText = mToolTipText;
			clone.Enabled = mEnabled;
			clone.Visible = mVisible;
			clone.BeginGroup = mBeginGroup;
			clone.ImageIndex = mImageIndex;
			clone.Tag = Tag;
			clone.Activate = Activate;
		}
	}

	/// <summary>
	/// The items of a bar or menu, in order. An item sits in one collection at a time: adding it
	/// to another takes it out of the first.
	/// </summary>
	public class ToolbarItemBaseCollection : IEnumerable
	{
		readonly List<ToolbarItemBase> mItems = new List<ToolbarItemBase>();
		readonly IItemHost mHost;

		internal ToolbarItemBaseCollection( IItemHost host )
		{
			mHost = host;
		}

		internal IItemHost Host
		{
			get { return mHost; }
		}

		public int Count
		{
			get { return mItems.Count; }
		}

		public ToolbarItemBase this[ int index ]
		{
			get { return mItems[ index ]; }
		}

		public int Add( ToolbarItemBase item )
		{
			Insert( mItems.Count, item );
			return mItems.IndexOf( item );
		}

		public void AddRange( ToolbarItemBase[] items )
		{
			foreach ( ToolbarItemBase item in items )
				Attach( mItems.Count, item );
			mHost.ItemsChanged();
		}

		public void Insert( int index, ToolbarItemBase item )
		{
			Attach( index, item );
			mHost.ItemsChanged();
		}

		public void RemoveAt( int index )
		{
			mItems[ index ].mCollection = null;
			mItems.RemoveAt( index );
			mHost.ItemsChanged();
		}

		public void Clear()
		{
			foreach ( ToolbarItemBase item in mItems )
				item.mCollection = null;
			mItems.Clear();
			mHost.ItemsChanged();
		}

		public int IndexOf( ToolbarItemBase item )
		{
			return mItems.IndexOf( item );
		}

		public IEnumerator GetEnumerator()
		{
			return mItems.GetEnumerator();
		}

		void Attach( int index, ToolbarItemBase item )
		{
			ToolbarItemBaseCollection old = item.mCollection;
			if ( old != null )
			{
				int oldIndex = old.mItems.IndexOf( item );
				if ( old == this && oldIndex < index ) index--;
				old.RemoveAt( oldIndex );
			}
			mItems.Insert( index, item );
			item.mCollection = this;
		}

		/// <summary>
		/// Puts the items into a Windows Forms strip or drop-down, with a separator before each
		/// item that begins a group after a shown item.
		/// </summary>
		internal void FillStrip( ToolStripItemCollection target )
		{
			// One by one: Mono's Clear leaves a combo box's control without its strip when it is added again.
			while ( target.Count > 0 )
				target.RemoveAt( target.Count - 1 );
			bool shown = false;
			foreach ( ToolbarItemBase item in mItems )
			{
				if ( item.mItem == null ) continue;
				if ( item.BeginGroup && shown )
				{
					ToolStripSeparator separator = new ToolStripSeparator();
					separator.Available = item.Visible;
					target.Add( separator );
				}
				target.Add( item.mItem );
				item.RefreshImages();
				shown |= item.Visible;
			}
		}
	}

	/// <summary>
	/// The items of a menu: menu buttons.
	/// </summary>
	public class MenuItemBaseCollection : ToolbarItemBaseCollection
	{
		internal MenuItemBaseCollection( IItemHost host ) : base( host )
		{
		}

		public new MenuButtonItem this[ int index ]
		{
			get { return (MenuButtonItem) base[ index ]; }
		}

		/// <summary>
		/// Adds a menu button with the text and Activate handler; returns its index.
		/// </summary>
		public int Add( string text, EventHandler activate )
		{
			return Add( new MenuButtonItem( text, activate ) );
		}
	}
}
