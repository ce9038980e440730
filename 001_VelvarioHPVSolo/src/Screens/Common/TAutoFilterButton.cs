/*
 * Shows and runs the autofilter drop-down for one grid column header. SetNewPosition places a
 * small image button at the header's right edge, creating it on the first call. Clicking it fills
 * a list box of filter choices under the header. A left click or Return applies the chosen entry
 * through Activate, and then the list is disposed. The filter state is the AutoFilter taken from
 * the global upper view at construction, and this column's part is found by its field code.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class TAutoFilterButton
	{
		Button			mButton;
		ListBox			mListBox;
		GridControl		mGridControl;
		Velvario.HPV7.Mpp.MPPFile mFile;
		/// <summary>
		/// Header bounds from the last SetNewPosition call, which the click handler uses to place
		/// the list.
		/// </summary>
		int				Left;
		int				Top;
		int				Width;
		int				Height;
		ArrayList		mItems;
		int				mFieldType;
		Velvario.HPV7.Mpp.ClassType	mClassType;
		Velvario.HPV7.Mpp.ScreenTypes	mScreenType;
		bool			mVisible;
		bool			mFixed;
		Velvario.HPV7.Mpp.AutoFilter	mAutoFilter;

		public int FieldType
		{
			set
			{
				mFieldType = value;
			}
		}

		public bool ButtonVisible
		{
			get
			{
				return mVisible;
			}
			set
			{
				if(mButton != null)
				{
					mButton.Visible = value;
				}
				mVisible = value;
			}
		}

		private bool HasAutoFilterButton
		{
			get
			{
				// Fixed columns and the field codes 86 and 205 get no button.
				return !mFixed && mFieldType != 86 && mFieldType != 205;
			}
		}

		public Velvario.HPV7.Mpp.AutoFilter AutoFilter
		{
			get
			{
				return mAutoFilter;
			}
			set
			{
				mAutoFilter = value;
			}
		}

		public Velvario.HPV7.Mpp.ColumnAutoFilter ColumnAutoFilter
		{
			get
			{
				return mAutoFilter.Columns[mFieldType] as Velvario.HPV7.Mpp.ColumnAutoFilter;
			}
		}

		public TAutoFilterButton(GridControl mGridControl, TColumn mTColumn)
		{
			this.mAutoFilter = Velvario.HPV_Solo.Global.app.upperView.View.AutoFilter;
			this.mGridControl = mGridControl;
			this.mFieldType = mTColumn.FieldType;
			this.mClassType = mTColumn.ColumnType;
			this.mScreenType = mGridControl.ScreenType;
			this.mFixed = mTColumn.Fixed;
			this.mFile = mGridControl.mFile;
		}

		public void SetNewPosition(int x, int y, int w, int h)
		{
			if(!HasAutoFilterButton)
			{
				ButtonVisible = false;
				return;
			}

			Left = x;
			Top = y;
			Width = w;
			Height = h;

			if(mButton == null)
			{
				mButton = new Button();

				// The image is chosen only when the button is created: 3 when this column's filter
				// is active, 2 otherwise.
				if(mAutoFilter.isActive(mFieldType))
				{
					mButton.ImageIndex = 3;
				}
				else
				{
					mButton.ImageIndex	= 2;
				}

				mButton.ImageList = mGridControl.imageListContext;

				mButton.Size		= new Size(15, 16);
				mButton.Click		+= new EventHandler(buttonAutoFilter_Click);
				mButton.BackColor	= SystemColors.ButtonFace;
				mButton.TabStop		= false;

				mGridControl.Controls.Add(mButton);
			}

			// Right-aligns the 15x16 button two pixels inside the header and centres it
			// vertically: x=100, w=80, y=20, h=20 gives (163, 22).
			mButton.Location = new Point(x + Width - 17, y + (Height - 16) / 2);
		}

		void buttonAutoFilter_Click(object sender, EventArgs e)
		{
			if(mListBox == null)
			{
				mListBox = new ListBox();
			}

			// The list is at least 124 wide, and for narrower columns it is right-aligned to the
			// header edge. For example, Left 50 and Width 80 give x 4; a negative x is clamped to
			// 0. It opens just below the 16-pixel button.
			if(Width < 124)
			{
				mListBox.Location	= new Point(Left + Width - 126, mButton.Top + 16);
				mListBox.Size       = new Size(124, 182);
			}
			else
			{
				mListBox.Location	= new Point(Left - 2, mButton.Top + 16);
				mListBox.Size       = new Size(Width, 182);
			}

			if(mListBox.Left < 0)
			{
				mListBox.Location = new Point(0, mButton.Top + 16);
			}

			mListBox.BorderStyle = BorderStyle.FixedSingle;

			mListBox.LostFocus	 += new EventHandler(listBoxAutoFilter_LostFocus);
			mListBox.MouseUp	 += new MouseEventHandler(listBoxAutoFilter_MouseUp);
			mListBox.KeyUp		 += new KeyEventHandler(listBoxAutoFilter_KeyUp);
			mListBox.MouseMove	 += new MouseEventHandler(listBoxAutoFilter_MouseMove);

			mListBox.Items.Clear();

			// Any exception while adding the column's own entries is swallowed, and the value list
			// is still added below.
			try
			{
				foreach(object item in ColumnAutoFilter.AllItems)
				{
					mListBox.Items.Add(item);
				}
			}
			catch{}

			// Group filtering is off while the view is grouped and otherwise follows the
			// summary-task setting; it is set before GetObjectList runs.
			if(!Velvario.HPV_Solo.Global.app.upperView.View.HasNoGroup)
			{
				mAutoFilter.GroupActive = false;
			}
			else
			{
				mAutoFilter.GroupActive = mFile.ProjectHeader.ShowSummaryTasks;
			}

                
			switch(mClassType)
			{
				case Velvario.HPV7.Mpp.ClassType.Task:
				{
					mItems = mGridControl.mView.AllTasks;
					break;
				}
				case Velvario.HPV7.Mpp.ClassType.Resource:
				{
					mItems = mGridControl.mView.AllResources;
					break;
				}
			}


			mListBox.Items.AddRange(mAutoFilter.GetObjectList(mFile, mItems, ColumnAutoFilter.FieldType));
            

			// Shows at most 10 rows plus 2 pixels for the border: with ItemHeight 13, 4 items give
			// 54 and 25 items give 132.
			if(mListBox.Items.Count < 10)
			{
				mListBox.Height = mListBox.ItemHeight * mListBox.Items.Count + 2;
			}
			else
			{
				mListBox.Height = mListBox.ItemHeight * 10 + 2;
			}

			mListBox.Text = ColumnAutoFilter.SelectedItem.ToString();
			mListBox.BringToFront();
			mGridControl.Controls.Add(mListBox);
			mListBox.Visible = true;
			mListBox.Focus();
		}

		void listBoxAutoFilter_MouseMove(object sender, MouseEventArgs e)
		{
			if(e.Button != MouseButtons.None)
			{
				return;
			}

			// Hot-tracks the item under the pointer; below the last item, IndexFromPoint finds no
			// match and the selection is cleared.
			mListBox.SelectedIndex = mListBox.IndexFromPoint(e.X, e.Y);
		}

		void listBoxAutoFilter_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
			{
				return;
			}

			// Activate reads the list's selection, so it must run before the list is disposed.
			Activate();

			if(mListBox != null)
			{
				mListBox.Dispose();
				mListBox = null;
			}
		}

		void listBoxAutoFilter_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyData != Keys.Return)
			{	
				return;
			}

			Activate();
			if(mListBox != null)
			{
				mListBox.Dispose();
				mListBox = null;
			}
		}

		void listBoxAutoFilter_LostFocus(object sender, EventArgs e)
		{
			// Skips a list already being disposed, so the other handlers' Dispose is not repeated
			// here.
			if(mListBox != null && !mListBox.Disposing)
			{
				mListBox.Dispose();
				mListBox = null;
			}
		}	

		/// <summary>
		/// Show All and value entries become the column's selection, and the app switches to the
		/// autofilter view. The custom entry goes to the screen control two parents above the grid.
		/// Other entries only cause the repaint.
		/// </summary>
		void Activate()
		{
			if(mListBox == null)
			{
				return;
			}

			mGridControl.Invalidate();

			Object o = mListBox.SelectedItem;

			if(o is Velvario.HPV7.Mpp.AutoFilterListItemGenericTag)
			{
				Velvario.HPV7.Mpp.AutoFilterListItemGenericTag tag = mListBox.SelectedItem as Velvario.HPV7.Mpp.AutoFilterListItemGenericTag;
	
				switch(tag.InformationType)
				{
					case Velvario.HPV7.Mpp.AutoFilterListItemGenericTag.GenericInformationTypes.ShowAll:
						ColumnAutoFilter.SelectedItem	= o as Velvario.HPV7.Mpp.AutoFilterListItemGenericTag;
						Velvario.HPV_Solo.Global.app.SwitchToAutoFilter();
						break;

					case Velvario.HPV7.Mpp.AutoFilterListItemGenericTag.GenericInformationTypes.CustomAutoFilter:
						(mGridControl.Parent.Parent as Velvario.HPV_Solo.Screens.ScreenControl).AutoFilter_Choose(mAutoFilter, ColumnAutoFilter);					
						break;
				}
			}
			else if(o is Velvario.HPV7.Mpp.AutoFilterListItemValueTag)
			{
				ColumnAutoFilter.SelectedItem = o as Velvario.HPV7.Mpp.AutoFilterListItemValueTag;
				Velvario.HPV_Solo.Global.app.SwitchToAutoFilter();
			}
		}

		/// <summary>
		/// Hides and releases both controls; the fields are nulled, so a second call does nothing
		/// more.
		/// </summary>
		public void Dispose()
		{
			mVisible = false;

			if(mButton != null)
			{
				mButton.Dispose();
				mButton = null;
			}

			if(mListBox != null)
			{
				mListBox.Dispose();
				mListBox = null;
			}
		}
	}
}
