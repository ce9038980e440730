/*
 * SoloToolbar is a ToolBar that, unless UseOldToolbar is set, paints its own gradient background,
 * button images, separators and drop-down buttons, and highlights the enabled button under the
 * mouse. SetButtonsPosition fills Positions with a rectangle per button. Mouse-move handling in
 * WndProc and DrawNiceToolbar both read that table, and a button missing from it makes the
 * unboxing cast in DrawNiceToolbar throw. Mouse moves update MouseOverButton and repaint only the
 * affected button areas. A mouse-up or leaving the control clears the highlight and ignores moves
 * for one second. Static helpers make grayscale or 16x16 copies of bitmaps.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using System.Runtime.InteropServices.APIs;
using APIsUser32 = System.Runtime.InteropServices.APIs.APIsUser32;

namespace Velvario.HPV_Solo.Utils.Toolbar
{
	public class SoloToolbar : System.Windows.Forms.ToolBar
	{
        /// <summary>
        /// False by default; when true, painting and message handling fall through to the base
        /// ToolBar.
        /// </summary>
        private bool UseOldToolbar;

		/// <summary>
		/// Created on the first read of BackgroundBrush, or replaced at any time by
		/// ComputeBackgroundBrush.
		/// </summary>
		private LinearGradientBrush _BackgroundBrush = null;
        public LinearGradientBrush BackgroundBrush
        {
            get
            {
                if (this._BackgroundBrush == null)
                    this.ComputeBackgroundBrush();
                return this._BackgroundBrush;
            }
        }

		/// <summary>
		/// These defaults are replaced with theme-based colors when ComputeBackgroundBrush runs.
		/// </summary>
		public Brush MouseOverBackgroundBrush = Brushes.White;
		public Pen   MouseOverLinePen = new Pen(Color.Black, 1);
		public Font  font = new Font("Arial", 8.25F);
    
		/// <summary>
		/// The enabled button currently under the cursor. WndProc sets it on mouse moves and
		/// ResetMouseOverButtonAndDraw clears it.
		/// </summary>
		private ToolBarButton    MouseOverButton = null;

		public Bitmap BitmapArrowdown = null;
		/// <summary>
		/// Maps each ToolBarButton to its Rectangle; it is rebuilt from scratch by
		/// SetButtonsPosition.
		/// </summary>
		Hashtable  Positions = new Hashtable();

		/// <summary>
		/// Set when a highlight is cleared. While it is true, mouse moves are ignored and no hover
		/// box is drawn. DrawNiceToolbar sets it back to false at the end of each paint.
		/// </summary>
		bool DontDrawAnyButtonPushed = false;

		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;

		public SoloToolbar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            if (!UseOldToolbar)
            {
                try
                {
                    // Any failure here, such as the image list holding fewer than five images, is
                    // shown in a message box, and then the MouseLeave handler is not attached.
                    this.BitmapArrowdown = new Bitmap(this.imageList.Images[4], 16, 16);

                    this.MouseLeave += new EventHandler(SoloToolbar_MouseLeave);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("SoloToolbar:" + ex.Message);
                }
            }
		}

		/// <summary>
		/// Mouse moves within one second after this time are ignored.
		/// </summary>
		DateTime TimeOfClick = DateTime.MinValue;


		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            if(UseOldToolbar)
            {
                base.OnPaint(e);
            }
            else
            {
                this.DrawNiceBackground(e);
                this.DrawNiceToolbar(e);
            }
		}

		protected override void WndProc(ref Message m)
		{
            if (!UseOldToolbar)
            {
                switch (m.Msg)
                {
                    case 0x202:   //Mouse Up!
                        this.ResetMouseOverButtonAndDraw();
                        break;

                    case 0x200:   //Mouse Move!
                        // Skips hover tracking within a second of a reset, or until the next paint
                        // has cleared DontDrawAnyButtonPushed.
                        if ((DateTime.Now - TimeOfClick).TotalSeconds < 1 || DontDrawAnyButtonPushed == true) break;

                        Point p = this.PointToClient(Control.MousePosition);

                        ToolBarButton lastMouseOverButton = this.MouseOverButton;
                        this.MouseOverButton = null;
                        // If several button rectangles contain the point, the last one enumerated
                        // wins. Each repaint area is grown and shifted: a 24x22 rectangle at (3,2)
                        // becomes 32x32 at (-3,-5), so the hover box edges are repainted too.
                        foreach (ToolBarButton button in this.Positions.Keys)
                        {
                            if (button.Enabled == false) continue;
                            Rectangle rect = (Rectangle)this.Positions[button];
                            if (rect.Contains(p))
                            {
                                this.MouseOverButton = button;
                                rect.Inflate(4, 5);
                                rect.Offset(-2, -2);
                                this.Invalidate(rect);

                                // Capturing the mouse keeps move messages coming after the cursor
                                // leaves the toolbar, so the highlight can still be removed.
                                this.Capture = true;
                            }
                        }
                        // The cursor has left every button: the old button is repainted without
                        // its highlight and the capture is released.
                        if (this.MouseOverButton == null && lastMouseOverButton != null)
                        {
                            Rectangle rect = (Rectangle)this.Positions[lastMouseOverButton];
                            rect.Inflate(4, 5);
                            rect.Offset(-2, -2);
                            this.Invalidate(rect);

                            this.Capture = false;
                        }
                        // The cursor moved straight from one button to another, so the old one is
                        // repainted as well as the new one.
                        if (this.MouseOverButton != null && lastMouseOverButton != null
                            && this.MouseOverButton != lastMouseOverButton)
                        {
                            Rectangle rect = (Rectangle)this.Positions[lastMouseOverButton];
                            rect.Inflate(4, 5);
                            rect.Offset(-2, -2);
                            this.Invalidate(rect);
                        }
                        break;
                }
            }
			// The base ToolBar always sees every message after the custom handling.
			base.WndProc (ref m);
		}

		#region Icon repaint on handle creation
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
            this.TryAndFixTheIcons();
		}

        /// <summary>
        /// Toggles Enabled on every button, forces a repaint, then toggles back and repaints again.
        /// Each button ends in its original state.
        /// </summary>
        public void TryAndFixTheIcons()
        {
            if (this.Buttons != null && this.Buttons.Count > 0)
            {
                foreach (ToolBarButton button in this.Buttons)
                {
                    button.Enabled = !button.Enabled;
                }
                this.Invalidate();
                this.Update();
                foreach (ToolBarButton button in this.Buttons)
                {
                    button.Enabled = !button.Enabled;
                }
                this.Invalidate();
                this.Update();
            }
        }
		#endregion

		/// <summary>
		/// The 28 px gradient runs top to bottom at 90 degrees, from a lightened control color to
		/// the control color. LinearGradientBrush tiles by default, so it repeats every 28 px down
		/// the toolbar. The hover fill is the hover color and the hover outline a darker shade of
		/// it.
		/// </summary>
		public void ComputeBackgroundBrush()
		{
            Color baseColor = XPTheme.SystemColors_Control;
            Color colorA = XPTheme.LighterColor(baseColor, 0.8F);
            Color colorB = XPTheme.LighterColor(baseColor, 0.4F);

            this._BackgroundBrush = new LinearGradientBrush(
                        new Rectangle(0, 0, 28, 28),  //Rectangle shape
                        colorA, baseColor,
                        90);

            baseColor = XPTheme.SystemColors_OverItemToolbar;

            this.MouseOverLinePen = new Pen(XPTheme.DarkerColor(baseColor, 0.4F), 1);
            this.MouseOverBackgroundBrush = new SolidBrush(baseColor);

            this.Invalidate();
		}

		/// <summary>
		/// Acts only while a button is highlighted. It clears the highlight, stamps TimeOfClick,
		/// releases capture and repaints the whole toolbar with hover drawing held off for that
		/// paint.
		/// </summary>
		public void ResetMouseOverButtonAndDraw()
		{
			if (this.MouseOverButton != null)
			{
				DontDrawAnyButtonPushed = true;
				this.MouseOverButton = null;
				this.TimeOfClick = DateTime.Now;
				this.Capture = false;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Push and toggle buttons with an image, and drop-down buttons, store their own Rectangle.
		/// Separators get a 4x16 rectangle at y 5 and the running xPos. Example: two push buttons
		/// then a separator give xPos 3 + 24 + 24 = 51, so the separator is at (51,5). An exception
		/// for one button, such as a bad image index or a duplicate key, is swallowed and leaves
		/// that button out of the table.
		/// </summary>
		public void SetButtonsPosition()
		{
			int xPos = 3;

			Positions.Clear();
			foreach (ToolBarButton button in this.Buttons)
			{
        try
        {
          switch (button.Style)
          {
            case ToolBarButtonStyle.PushButton:
            case ToolBarButtonStyle.ToggleButton:
              Image imagePushbutton = this.ImageList.Images[button.ImageIndex];
              if (imagePushbutton != null)
              {
                Positions.Add(button, button.Rectangle);

                xPos += 24;
              }
              break;
            case ToolBarButtonStyle.Separator:
              Positions.Add(button, new Rectangle(xPos, 5, 4, 16));
              xPos += 4;
              break;
            case ToolBarButtonStyle.DropDownButton:
              button.Rectangle.Offset(0, 2);
              Positions.Add(button, button.Rectangle);

              //*
              // Hack the width to make the toolbar look better in HPV
              //*
              xPos += 63 + this.BitmapArrowdown.Width + 0;

              break;
          }
        }
        catch { }
			}
		}

		/// <summary>
		/// Fills only the clip rectangle; the brush's tiling keeps the gradient aligned between
		/// partial repaints.
		/// </summary>
		public  void DrawNiceBackground(PaintEventArgs e)
		{
            Graphics g = e.Graphics;
            g.FillRectangle(this.BackgroundBrush, e.ClipRectangle);
        }

		/// <summary>
		/// Draws nothing until the window handle exists. Disabled images are swapped for a gray
		/// copy during drawing and then restored. A hover box is drawn unless
		/// DontDrawAnyButtonPushed is set. A pushed toggle button gets a sunken border. Each
		/// drop-down button gets an arrow 20 px from its right edge and its text centered in the
		/// width minus 12.
		/// </summary>
		public void DrawNiceToolbar(PaintEventArgs e)
		{
            if (!(this.Created && this.Handle != IntPtr.Zero)) return;

            Graphics g = e.Graphics;
            bool   bFirst = true;

			if (this.Buttons != null && this.Buttons.Count > 0)
			{
				foreach (ToolBarButton button in this.Buttons)
				{					
					switch (button.Style)
					{
						case ToolBarButtonStyle.PushButton:
						case ToolBarButtonStyle.ToggleButton:
							if (button.ImageIndex >= 0 && button.ImageIndex < this.ImageList.Images.Count)
							{
								Image image = this.ImageList.Images[button.ImageIndex];

								if (image != null)
								{
									// Every image uses its own top-left pixel as the image list's
									// transparent color before it is drawn.
									this.ImageList.TransparentColor = (image as Bitmap).GetPixel(0, 0);

                                    Rectangle rect = (Rectangle)this.Positions[button];

                                    Bitmap bitmap = (Bitmap)this.ImageList.Images[button.ImageIndex];
															
									if (button.Enabled == false)
									{
										this.ImageList.Images[button.ImageIndex] = ImageToGrayScale(bitmap);
									}

									// Centers the image with a small offset. Example: a 24x22
									// rectangle and a 16x16 image give yPos = top + 3 + 2 and xPos
									// = left + 4 + 1.
									int yPos = rect.Top     + (rect.Height - image.Height) / 2 + 2;
									int xPos = rect.Left + (rect.Width  - image.Width)  / 2 + 1;

									if (button == this.MouseOverButton && !DontDrawAnyButtonPushed)
									{
										g.FillRectangle(this.MouseOverBackgroundBrush, rect.Left, rect.Top + 1, rect.Width - 1, rect.Height - 1);
										g.DrawRectangle(this.MouseOverLinePen, rect.Left, rect.Top + 1, rect.Width - 1, rect.Height - 1);

										this.ImageList.Draw(g, xPos-1, yPos-1, button.ImageIndex);
									}
									else
									{
                                        if(button.Style == ToolBarButtonStyle.ToggleButton && button.Pushed == true)
                                        {
                                            ControlPaint.DrawBorder3D(g, rect.Left, rect.Top+2, rect.Width, rect.Height, Border3DStyle.SunkenOuter);
                                        }

                                        if (button.Enabled == false)
                                        {
                                            ControlPaint.DrawImageDisabled(g, bitmap, xPos, yPos, bitmap.GetPixel(0, 0));
                                        }
                                        else
                                        {
                                            this.ImageList.Draw(g, xPos, yPos, button.ImageIndex);
                                        }
									}

									if (button.Enabled == false)
									{
										this.ImageList.Images[button.ImageIndex] = bitmap;
									}
								}
							}

							break;

						case ToolBarButtonStyle.Separator:
                            // bFirst turns false after the first button of any style, so only a
                            // separator in first position is left undrawn.
                            if (bFirst == false)
                            {
                                Rectangle rect = (Rectangle)this.Positions[button];

                                g.DrawLine(Pens.DarkGray, rect.Left - 2, rect.Top + 0, rect.Left - 2, rect.Bottom - 3);
                                g.DrawLine(Pens.White, rect.Left - 1, rect.Top + 0, rect.Left - 1, rect.Bottom - 3);
                            }

							break;

						case ToolBarButtonStyle.DropDownButton:
							Rectangle rect1 = (Rectangle)this.Positions[button];

							if (button == this.MouseOverButton && !DontDrawAnyButtonPushed)
							{
								g.FillRectangle(this.MouseOverBackgroundBrush, rect1.X, rect1.Y + 1, rect1.Width - 5, rect1.Height - 1);
								g.DrawRectangle(this.MouseOverLinePen, rect1.X, rect1.Y + 1, rect1.Width - 5, rect1.Height - 1);
							}

							g.DrawImageUnscaled(this.BitmapArrowdown, rect1.Right - 20, 
                                rect1.Top + (rect1.Height - this.BitmapArrowdown.Height) / 2 + 1);

							SizeF size = g.MeasureString (button.Text, this.font);
							g.DrawString (button.Text, this.font, button.Enabled ? Brushes.Black : Brushes.LightGray,
								rect1.Left + (rect1.Width - 12 - size.Width) / 2, rect1.Top + (rect1.Height - size.Height) / 2 + 1);
							break;
					}
                    bFirst = false;
				}
			}

			// ValidateRect removes the just-painted clip rectangle from the window's update
			// region, so Windows does not queue another paint for it.
			DontDrawAnyButtonPushed = false;
			APIsStructs.RECT rctInvalidate = new APIsStructs.RECT(e.ClipRectangle);
			APIsUser32.ValidateRect(this.Handle, ref rctInvalidate);
		}

		/// <summary>
		/// Centers a bitmap on a 16x16 red canvas and copies only pixels that differ from its
		/// top-left pixel. Example: a 12x12 image lands at offset (2,2). Any error is shown in a
		/// message box and null is returned.
		/// </summary>
		public static Bitmap ImageTo16x16(Bitmap bmp)
		{
			try
			{
				Bitmap newBmp = new Bitmap(16, 16);
				Graphics g = Graphics.FromImage(newBmp);
				g.Clear(Color.Red);

				int x = (newBmp.Width - bmp.Width) / 2;
				int y = (newBmp.Height - bmp.Height) / 2;

				Color transparent = bmp.GetPixel(0, 0);
				for (int i = 0; i < bmp.Width && x + i < newBmp.Width; i++)
				{
					for (int j = 0; j < bmp.Height && y + j < newBmp.Height; j++)
					{
						Color c = bmp.GetPixel(i, j);
						if (c != transparent)
						{
							newBmp.SetPixel(x + i, y + j, c);
						}
					}
				}
				return newBmp;
			}
			catch (Exception e)
			{
				MessageBox.Show("SoloToolbar.ImageTo16x16: " + e.Message);
				return null;
			}
		}

		/// <summary>
		/// Pixels other than the top-left color become opaque gray at the average of R, G and B;
		/// for example (90,120,150) becomes 120. Pixels matching the top-left color are copied
		/// unchanged.
		/// </summary>
		public static Bitmap ImageToGrayScale(Bitmap bmp)
		{
			Bitmap newBmp = new Bitmap(bmp); 
			Color transparent = bmp.GetPixel(0, 0);

			for (int i = 0; i < bmp.Width; i++)
			{
				for (int j = 0; j < bmp.Height; j++)
				{
					Color c = bmp.GetPixel(i, j);
					if (c != transparent)
					{
						int average = Math.Min(255, (c.R + c.G + c.B) / 3);
						newBmp.SetPixel(i, j, Color.FromArgb(average, average, average));
					}
					else
					{
						newBmp.SetPixel(i, j, c);
					}
				}
			}

			return newBmp;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SoloToolbar));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        }
		#endregion

		/// <summary>
		/// Leaving the toolbar clears any hover highlight just as a mouse-up does.
		/// </summary>
		private void SoloToolbar_MouseLeave(object sender, EventArgs e)
		{
			this.ResetMouseOverButtonAndDraw();
		}
        
        /// <summary>
        /// Makes the protected SetStyle callable from outside the control.
        /// </summary>
        public void SetStyleEx (ControlStyles flag, bool val)
        {
            this.SetStyle (flag, val);
        }
		
	}
}
