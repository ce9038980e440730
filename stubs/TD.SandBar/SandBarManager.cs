// Replacement, written for this project, of the TD.SandBar toolbar and menu library: the manager of a form's bars, its renderer and texts, on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// Keeps the ToolBarContainers of a form and gives their bars its renderer.
	/// </summary>
	public class SandBarManager : Component
	{
		readonly List<ToolBarContainer> mContainers = new List<ToolBarContainer>();
		ToolStripRenderer mRenderer;

		public SandBarManager( IContainer container )
		{
			container.Add( this );
		}

		public Form OwnerForm { get; set; }

		public ToolStripRenderer Renderer
		{
			get { return mRenderer; }
			set
			{
				mRenderer = value;
				foreach ( ToolBarContainer container in mContainers )
					container.ApplyRenderer( value );
			}
		}

		internal void Add( ToolBarContainer container )
		{
			if ( mContainers.Contains( container ) ) return;
			mContainers.Add( container );
			if ( mRenderer != null ) container.ApplyRenderer( mRenderer );
		}
	}

	/// <summary>
	/// The Office 2003 look of bars and menus (Windows Forms' professional renderer).
	/// </summary>
	public class Office2003Renderer : ToolStripProfessionalRenderer
	{
	}

	/// <summary>
	/// Texts the bars show, set by the program in its language before the bars are made.
	/// </summary>
	public static class SandBarLanguage
	{
		/// <summary>Tooltip of a toolbar's options drop-down.</summary>
		public static string ToolbarOptionsText = "Toolbar Options";

		/// <summary>The options drop-down's entry that lists the toolbar's buttons.</summary>
		public static string AddRemoveButtonsText = "Add or Remove Buttons";
	}
}
