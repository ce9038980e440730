/*
 * A Details-mode ListView with no border and no scrolling, used only as a weekday header row: an
 * empty first column followed by Sunday to Saturday. The constructor keeps the seven day headers
 * in an array so that SetScroll can drop days from the left and put them back later. WndProc
 * watches header notifications: a header change sets a flag, and a later notification then makes
 * ResizeHeader give every column the width the user dragged, clamped to 20–200, and sizes the
 * control to fit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Calendar
{
	/// <summary>
	/// Summary description for CalendarHeader.
	/// </summary>
	public class CalendarHeader : ListView
	{
		private const int WM_NOTIFY	= 0x004E;
		private const int HDN_HEADERCHANGED		= -327;

		/// <summary>
		/// Managed layout of the Win32 NMHDR header that a WM_NOTIFY message carries in its lParam.
		/// </summary>
		struct NMHDR
		{
			public IntPtr	hwndFrom;
			public int		idFrom;
			public int		code;
		};
		
		private ColumnHeader columnHeaderSunday;
		private ColumnHeader columnHeaderMonday;
		private ColumnHeader columnHeaderTuesday;
		private ColumnHeader columnHeaderWednesday;
		private ColumnHeader columnHeaderThursday;
		private ColumnHeader columnHeaderFriday;
		private ColumnHeader columnHeaderSaturday;

		private System.ComponentModel.IContainer components;

		private ColumnHeader columnHeaderFalse;
		private ColumnHeader[] columns;
		private bool resize;
		public int ColumnWidth		= 100;

		public CalendarHeader()
		{
			InitializeComponent();
			
			// Columns[1] to Columns[7] are the seven days; index 0 is the empty column, which is
			// left out of the array.
			columns		= new ColumnHeader[7];
			for (int i = 1; i < 8; i++)
			{
				columns[i - 1]				= Columns[i];
			}

			SetLanguage(false);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.columnHeaderSunday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderMonday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTuesday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderWednesday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderThursday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFriday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSaturday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFalse = new System.Windows.Forms.ColumnHeader();
			// 
			// columnHeaderSunday
			// 
			this.columnHeaderSunday.Text = "Sunday";
			this.columnHeaderSunday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeaderMonday
			// 
			this.columnHeaderMonday.Text = "Monday";
			this.columnHeaderMonday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeaderTuesday
			// 
			this.columnHeaderTuesday.Text = "Tuesday";
			this.columnHeaderTuesday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeaderWednesday
			// 
			this.columnHeaderWednesday.Text = "Wednesday";
			this.columnHeaderWednesday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeaderThursday
			// 
			this.columnHeaderThursday.Text = "Thursday";
			this.columnHeaderThursday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeaderFriday
			// 
			this.columnHeaderFriday.Text = "Friday";
			this.columnHeaderFriday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeaderSaturday
			// 
			this.columnHeaderSaturday.Text = "Saturday";
			this.columnHeaderSaturday.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeaderFalse
			// 
			this.columnHeaderFalse.Text = "";
			this.columnHeaderFalse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// CalendarHeader
			// 
			this.AutoArrange = false;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			   this.columnHeaderFalse,
																			   this.columnHeaderSunday,
																			   this.columnHeaderMonday,
																			   this.columnHeaderTuesday,
																			   this.columnHeaderWednesday,
																			   this.columnHeaderThursday,
																			   this.columnHeaderFriday,
																			   this.columnHeaderSaturday});
			this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.LabelWrap = false;
			this.MultiSelect = false;
			this.Scrollable = false;
			this.Size = new System.Drawing.Size(0, 0);
			this.View = System.Windows.Forms.View.Details;

		}
		#endregion

		/// <summary>
		/// Only WM_NOTIFY is inspected. HDN_HEADERCHANGED arms the resize flag, and a following
		/// notification of another code consumes it, so ResizeHeader runs once per change.
		/// </summary>
		protected override void WndProc(ref Message message)
		{
			NMHDR	hdr;
			
			switch (message.Msg)
			{
				case WM_NOTIFY:
					hdr = (NMHDR) message.GetLParam(typeof (NMHDR));
					Console.WriteLine(hdr.code.ToString());
					switch (hdr.code)
					{
						case 0-326:
						
						break;
						case 0-325:
							// Returning here skips base.WndProc, so the default handling never
							// receives this notification.
							return;
						case 0-12:
							if (resize)
							{
								resize			= false;
								ResizeHeader();
							}

							break;

						case HDN_HEADERCHANGED:
							resize			= true;
							break;
					}

					break;
			}
		
			base.WndProc (ref message);
		}
		/// <summary>
		/// Adopts the width of the first column that differs from ColumnWidth, clamps it to 20–200,
		/// sets the control width to that value times the column count, and gives every column that
		/// width. Example: with 8 columns at 100 and Tuesday dragged to 250, the width is clamped
		/// to 200 and the control becomes 1600 wide.
		/// </summary>
		void ResizeHeader()
		{
			foreach(ColumnHeader ch in Columns)
			{
				if (ColumnWidth != ch.Width)
				{
					ColumnWidth			= ch.Width;
					break;
				}
			}

			if (ColumnWidth < 20)
				ColumnWidth			= 20;
			else if (ColumnWidth > 200)
				ColumnWidth			= 200;
			int		width		= ColumnWidth * Columns.Count;
			Width				= width;

			foreach(ColumnHeader ch in Columns)
			{
				ch.Width			= ColumnWidth;
			}	
		}
		
		
		/// <summary>
		/// Leaves the days from offset (0 = Sunday) to Saturday, so 7 - offset columns. Extra
		/// columns are removed from the front, and missing days are reinserted at the front from
		/// the array. Example: from the initial 8 columns, offset 4 removes 5 and leaves
		/// Thursday–Saturday; offset 1 then inserts Wednesday, Tuesday and Monday. The empty column
		/// is never reinserted.
		/// </summary>
		public void SetScroll(int offset)
		{
			int			i, j;
			bool		Empty		= false;
			
			j		= Columns.Count;
			for (i = 0; i < j - (7 - offset); i++)
				Columns.RemoveAt(0);

			j		= Columns.Count;
			for (i = 0; i < 7 - offset - j; i++)
			{
				Empty		= true;
				columns[7 - j - i - 1].Width						= ColumnWidth;
				columns[7 - j - i - 1].TextAlign				= HorizontalAlignment.Center;
				Columns.Insert(0, columns[7 - j - i - 1]);
			}
			// After days are inserted, a blank column is added at index 0 while the centre
			// alignment is reapplied and then removed again, so no day column is the leftmost
			// column during the realignment.
			if (Empty)
			{
				Columns.Insert(0, "", 1, HorizontalAlignment.Center);
				for (i = 1; i < Columns.Count; i++)
				{
					Columns[i].TextAlign	= HorizontalAlignment.Center;
				}
				
				Columns.RemoveAt(0);
			}			

				
			// The control width follows the visible column count at the current column width.
			Width			= ColumnWidth * Columns.Count;

		}
		public void SetLanguage(bool ByPass)
		{
			if ((ByPass || !ByPass && (Global.Language != "En")))
			{
				this.columnHeaderSunday.Text			= Global.lang.HPVDictionary["kDay_Sunday"].ToString(); 
				this.columnHeaderMonday.Text			= Global.lang.HPVDictionary["kDay_Monday"].ToString(); 
				this.columnHeaderTuesday.Text			= Global.lang.HPVDictionary["kDay_Tuesday"].ToString(); 
				this.columnHeaderWednesday.Text			= Global.lang.HPVDictionary["kDay_Wednesday"].ToString(); 
				this.columnHeaderThursday.Text			= Global.lang.HPVDictionary["kDay_Thursday"].ToString(); 
				this.columnHeaderFriday.Text				= Global.lang.HPVDictionary["kDay_Friday"].ToString(); 
				this.columnHeaderSaturday.Text			= Global.lang.HPVDictionary["kDay_Saturday"].ToString(); 
			}
		}

	}
}
