// Replacement, written for this project, of the TD.SandBar toolbar and menu library: toolbar buttons and combo boxes, on Windows Forms.
using System;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// A toolbar button. A click raises its Activate, then the Activate of its BuddyMenu, then
	/// the ButtonClick of its toolbar.
	/// </summary>
	public class ButtonItem : ToolbarItemBase
	{
		MenuButtonItem mBuddyMenu;

		public ButtonItem() : base( new ToolStripButton() )
		{
		}

		/// <summary>
		/// The menu command the button runs; the button is enabled and checked as it is whenever
		/// that changes.
		/// </summary>
		public MenuButtonItem BuddyMenu
		{
			get { return mBuddyMenu; }
			set
			{
				mBuddyMenu = value;
				if ( value == null ) return;
				value.mItem.EnabledChanged += delegate { Enabled = value.Enabled; };
				( (ToolStripMenuItem) value.mItem ).CheckedChanged += delegate { ( (ToolStripButton) mItem ).Checked = value.Checked; };
			}
		}

		internal override void OnClick()
		{
			base.OnClick();
			if ( BuddyMenu != null ) BuddyMenu.PerformActivate();
			ToolBar bar = mCollection == null ? null : mCollection.Host as ToolBar;
			if ( bar != null ) bar.OnButtonClick( this );
		}
	}

	/// <summary>
	/// A combo box on a toolbar.
	/// </summary>
	public class ComboBoxItem : ToolbarItemBase
	{
		int mMinimumControlWidth;

		public ComboBoxItem() : base( new ToolStripComboBox() )
		{
		}

		public ComboBox ComboBox
		{
			get { return ( (ToolStripComboBox) mItem ).ComboBox; }
		}

		public ComboBox.ObjectCollection Items
		{
			get { return ComboBox.Items; }
		}

		public int ControlHeight
		{
			get { return ComboBox.Height; }
			set { ComboBox.Height = value; }
		}

		public int MinimumControlWidth
		{
			get { return mMinimumControlWidth; }
			set
			{
				mMinimumControlWidth = value;
				mItem.Width = value;
			}
		}
	}
}
