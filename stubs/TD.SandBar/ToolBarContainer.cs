// Replacement, written for this project, of the TD.SandBar toolbar and menu library: the dock of the bars at one edge of a form, on Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// A bar that a ToolBarContainer lays out.
	/// </summary>
	internal interface IBar
	{
		int Line { get; }
		bool Shown { get; }
		Size BarSize( bool vertical, int room );
		void SetRenderer( ToolStripRenderer renderer );
	}

	/// <summary>
	/// Docked at one edge of the form, it lays its shown bars out in rows (columns at the left
	/// and right edges), one row per dock line in order, each bar at its own offset along the
	/// row (where its Location was last set) or after the bar before it; it is as thick as its rows.
	/// </summary>
	public class ToolBarContainer : Control
	{
		readonly Dictionary<Control, Point> mOffsets = new Dictionary<Control, Point>();
		SandBarManager mManager;
		bool mLayingOut;

		public SandBarManager Manager
		{
			get { return mManager; }
			set
			{
				mManager = value;
				if ( value != null ) value.Add( this );
			}
		}

		public Guid Guid { get; set; }

		internal void ApplyRenderer( ToolStripRenderer renderer )
		{
			foreach ( Control control in Controls )
			{
				IBar bar = control as IBar;
				if ( bar != null ) bar.SetRenderer( renderer );
			}
		}

		protected override void OnControlAdded( ControlEventArgs e )
		{
			base.OnControlAdded( e );
			mOffsets[ e.Control ] = e.Control.Location;
			e.Control.LocationChanged += BarMoved;
			IBar bar = e.Control as IBar;
			if ( bar != null && mManager != null && mManager.Renderer != null ) bar.SetRenderer( mManager.Renderer );
		}

		protected override void OnControlRemoved( ControlEventArgs e )
		{
			e.Control.LocationChanged -= BarMoved;
			mOffsets.Remove( e.Control );
			base.OnControlRemoved( e );
		}

		void BarMoved( object sender, EventArgs e )
		{
			if ( mLayingOut ) return;
			mOffsets[ (Control) sender ] = ( (Control) sender ).Location;
			PerformLayout();
		}

		protected override void OnLayout( LayoutEventArgs levent )
		{
			if ( mLayingOut ) return;
			mLayingOut = true;
			try
			{
				// Setting our own thickness can resize us through the form's layout; lay out again then.
				for ( int pass = 0; pass < 2; pass++ )
				{
					Size before = Size;
					LayoutBars();
					if ( Size == before ) break;
				}
			}
			finally
			{
				mLayingOut = false;
			}
		}

		void LayoutBars()
		{
			bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
			List<Control> bars = new List<Control>();
			foreach ( Control control in Controls )
			{
				IBar bar = control as IBar;
				if ( bar != null && bar.Shown ) bars.Add( control );
			}
			bars.Sort( delegate( Control a, Control b )
			{
				int byLine = ( (IBar) a ).Line.CompareTo( ( (IBar) b ).Line );
				return byLine != 0 ? byLine : Along( a, vertical ).CompareTo( Along( b, vertical ) );
			} );

			int across = 0;
			int rowThickness = 0;
			int along = 0;
			int line = 0;
			bool first = true;
			foreach ( Control control in bars )
			{
				IBar bar = (IBar) control;
				if ( first || bar.Line != line )
				{
					across += rowThickness;
					rowThickness = 0;
					along = 0;
					line = bar.Line;
					first = false;
				}
				int start = Math.Max( along, Along( control, vertical ) );
				Size size = bar.BarSize( vertical, ( vertical ? Height : Width ) - start );
				if ( vertical )
					control.SetBounds( across, start, size.Width, size.Height );
				else
					control.SetBounds( start, across, size.Width, size.Height );
				along = start + ( vertical ? size.Height : size.Width );
				rowThickness = Math.Max( rowThickness, vertical ? size.Width : size.Height );
			}
			across += rowThickness;
			if ( vertical )
				Width = across;
			else
				Height = across;
		}

		int Along( Control bar, bool vertical )
		{
			Point offset = mOffsets[ bar ];
			return Math.Max( 0, vertical ? offset.Y : offset.X );
		}
	}
}
