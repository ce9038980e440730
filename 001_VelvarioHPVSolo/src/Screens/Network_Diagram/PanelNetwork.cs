using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Network_Diagram
{
	public class PanelNetwork : Panel
	{
		public NetworkDiagram networkDiagram = null;
	
		public PanelNetwork() : base()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		private Rectangle clip = new Rectangle(0,0,0,0);

	    public static int ZoomMin = 25;
        public static int ZoomMax = 200;
        public int Zoom = 100;

		protected override void OnPaintBackground (PaintEventArgs pevent)
		{
		}


		public virtual void Show()
		{
			base.Show();

		}

		// Draw the items

		protected override void OnPaint(PaintEventArgs pevent)
		{
			pevent.Graphics.Clear(Color.White);
			// networkDiagram must be set before the first paint, because this path does not check
			// it for null.
			networkDiagram.Draw(pevent.Graphics, Zoom);
		}

		#region Public Methods

		public void ChangeZoom(int newZoom)
		{
			if(networkDiagram != null)
			{
				// Reset before the new zoom is set, so the next Draw works from the new value.
				networkDiagram.SizePixelsReset();
				this.Zoom = networkDiagram.Zoom = newZoom;
				this.Invalidate();
			}

		}

		public void ZoomIn()
		{
			// Zoom moves in steps of 25 within 25..200; from 100, four ZoomIn calls reach 200.
			this.ChangeZoom(Math.Min(ZoomMax, Zoom+25));
		}

		public void ZoomOut()
		{
			this.ChangeZoom(Math.Max(ZoomMin, Zoom-25));
		}

		public bool ZoomInState()
		{
			return Zoom < ZoomMax;
		}

		public bool ZoomOutState()
		{
			return Zoom > ZoomMin;
		}

		#endregion

		#region Protected Overrides

		/// <summary>
		/// memory the KeyUp && KeyDown state !
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			((SNetworkDiagram)this.Parent).KeyControl = e.Control;
			((SNetworkDiagram)this.Parent).KeyShift = e.Shift;
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			((SNetworkDiagram)this.Parent).KeyControl = e.Control;
			((SNetworkDiagram)this.Parent).KeyShift = e.Shift;
			base.OnKeyUp(e);
		}

		public bool ProcessKey(Keys keyData)
		{
			// Arrow moves return false, so ProcessDialogKey does not pass them on. True is
			// returned for other keys and while Control is held.
			bool result = false;

			// Not if Control already down
			if(((SNetworkDiagram)this.Parent).KeyControl)
				return true;

			// if SHIFT then remember and enable Custom KeyHandling
			if((keyData & Keys.Shift) == Keys.Shift)
			{
				((SNetworkDiagram)this.Parent).KeyShift = true;
				// remove SHIFT pattern from Keydata
				keyData ^= Keys.Shift;
			}

			if(keyData == Keys.Left)
			{
				networkDiagram.MoveLeft(((SNetworkDiagram)this.Parent).KeyShift);
				this.Invalidate(true);
				return result;
			}
			else if(keyData == Keys.Right)
			{
				networkDiagram.MoveRight(((SNetworkDiagram)this.Parent).KeyShift);
				this.Invalidate(true);
				return result;
			}
			else if(keyData == Keys.Up)
			{
				networkDiagram.MoveUp(((SNetworkDiagram)this.Parent).KeyShift);
				this.Invalidate(true);
				return result;
			}
			else if(keyData == Keys.Down)
			{
				networkDiagram.MoveDown(((SNetworkDiagram)this.Parent).KeyShift);
				this.Invalidate(true);
				return result;
			}

			return true;
		}

		/// <summary>
		/// HANDLE MY CUTTOM KEY HANDLING METHOD (ProcessKey) 
		/// IF DIFFERENT KEYDATA FROM EXPECTED FOR FOCUSING ON OTHER CONTROL 
		/// ON THIS CTRLroup.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool IsProcessed = this.ProcessKey(keyData);
			
			// process marked keyData by control tabspacing
			if(IsProcessed == true)
				IsProcessed = base.ProcessDialogKey(keyData);
			
			return IsProcessed; // value of marked keyData processed by control tabspacing
		}
		#endregion
	}
}
