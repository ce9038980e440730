using System;
using System.Drawing;
using sbDrawing = System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using sbForms = System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class TColumn: IDisposable
	{
		// Used to access column titles and the ParentGrid object.
		public GridControl ParentGrid = null;

		// Used to access the column titles.
		static public ColumnTitles mColumnTitles = null;

		//Reference to button object
		public TAutoFilterButton AutoFilterButton;
			
		// A base column object.  Stores all the property values and indicator info.
		private 
		Column mColumn;

		// Custom fields are used to determine Graphical Indicator info.
		public
		CustomField Custom;

		// Font and color used for the title text.
		private sbDrawing.Font mFont;
		private Color mColor;

		// Alignment info.
		private sbDrawing.StringFormat mFormat;

		// Width is measured in pixels.  The Width property is set to WidthMultiplier * mColumn.Width + 1, 
		// which assures a minimum width of 6 pixels per column.
		static public double WidthMultiplier = 6.3;

		// Prevents a column from being removed from the top pane.  Cells are added when the column is visible.
		// Cells are always visible if they are in the top pane.  This might cause the value to be recalculated.
		// Needed if the ParentGrid is requested.
		public bool Fixed = false; 
		
		// Private variable of the textwidth property
		private int _TextWidth;
		
		// Store the update height
		public int Height =0;

		// Store the type of the column: either TaskColumn or ResourceColumn
		public ClassType ColumnType = ClassType.TaskColumn;
		
		// Store the state of the column, if it had been choosen or not
		public bool _Selected=false;
		
		// Store the width of the column after a double click on the left border of the column
		public int BestFit=0;
		
		//Graphics indicators
		public GraphicalIndicators Indicators
		{
			get
			{
				if (Custom != null)
					return Custom.Indicators;
				else
					return null;
			}
		}
		// Returns a list of all the titles in the current column.
		public System.Collections.ArrayList Cells = new System.Collections.ArrayList();
		public string Title = "";
		public System.Collections.ArrayList GetList()
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();

			foreach(TCell cell in Cells)
			{
				al.Add(cell.Text);
			}
			return al;
		}

		//  title alignment. Returns values from a list of alignment constants.
		public int AlignTitle
		{
			get{ return mColumn.AlignTitle;}
			set{ mColumn.AlignTitle = value;}
		}

		//  data alignment. Returns values from a list of alignment constants.
		public int AlignData
		{
			get{ return mColumn.AlignData;}
			set{ mColumn.AlignData = value;}
		}

		//  Meaning of the values stored within cells.  Returns values from a list of field type constants.
		public int FieldType
		{
			get{ return mColumn.FieldType;}
			set{ mColumn.FieldType = value;}
		}

		/// <summary>
		/// widthcell to the requested width
		/// </summary>
		public int Width
		{
			get
			{
				// Width is derived from mColumn.Width and WidthMultiplier, for example 10 * 6.3 =
				// 63 pixels; rounding up keeps a nonzero stored width at least 7 pixels.
				return (int) Math.Ceiling(mColumn.Width * WidthMultiplier);
			}
			set
			{
				// The setter truncates, so set and get do not round-trip, for example setting 64
				// stores 10, which reads back as 63.
				mColumn.Width = (int)(value / WidthMultiplier);
			}
		}

		/// <summary>
		/// Get the width of the text
		/// </summary>
		public int TextWidth
		{
			get
			{
				_TextWidth=0;
				int t;
				bool First=true;
				// calculate the width of the cell considering the cell's content only 
				// and in the fixed part without scrolling
				foreach(TCell _Cell in Cells)
				{
					// Cells are skipped only until one is found whose row is in ParentGrid.TRows;
					// every later cell counts without that check.
					if (!First|| ParentGrid.TRows.IndexOf(_Cell.PRow)!=-1)
					{
						First=false;
						if (_Cell.PRow.Visible)
						if (_TextWidth < _Cell.TextWidth)
							_TextWidth = _Cell.TextWidth;
					}
				}
				// add on cell's width corresponding the title size
				t=(int)(TCell.GraphicsForMeasurement.MeasureString(Title, mFont).Width+5);
				if (_TextWidth<t)
					_TextWidth=t;
				// check the min and max limit
				if (_TextWidth>128 * WidthMultiplier)
					_TextWidth=(int)(128*WidthMultiplier);
				return _TextWidth;
			}
		}

		public bool TextWrapping { get { return mColumn.TextWrapping; } }

		/// <summary>
		/// Store the state of the column
		/// </summary>
		public bool Selected
		{
			set
			{
				_Selected = value;
				// The new value is stored before this check, so a missing grid still leaves
				// _Selected changed when the exception is thrown.
				if (ParentGrid==null)
					throw new Exception("ParentGrid must not be null");

				foreach(TCell _Cell in Cells)
				{
					_Cell.Selected=value;
					if (ParentGrid!=null)
					{
						if (value)
						{
							// The Contains check stops a cell from being listed twice when a
							// column is selected more than once.
							if (!ParentGrid.SelectedCells.Contains(_Cell))
								ParentGrid.SelectedCells.Add(_Cell);
						}
						else
							ParentGrid.SelectedCells.Remove(_Cell);
					}
				}
				ParentGrid.Invalidate(true);
			}
			get
			{
				return _Selected;
			}
		}

		//  Creates a column, and initializes it with a Column object from the MS Project file.
		static TColumn()
		{
			// Access the column titles object before creating TColumn objects.
			// If the column titles are unavailable, use the titles from MS Project.
			if (Global.app != null && Global.lang != null)
				mColumnTitles = Global.Column_Titles;
			else
				mColumnTitles = null;
		}

		public TColumn(GridControl grid, Column _Column, bool _Fixed)
		{
			ParentGrid = grid;
			// ParentGrid is dereferenced here, so a null grid fails before the explicit null check
			// further down.
			TextStyle style = TextStyles.GetStyle(this, ParentGrid.mView);
			Fixed = _Fixed;
			ColumnType = _Column.Parent.ResourceFlag ? ClassType.ResourceColumn : ClassType.TaskColumn;

			mColumn = _Column;

			// Called here to insure that the custom property set is being referenced from the file.  Since TColumn
			// objects are created whenever the user requests a different set of columns, Velvario.HPV7.Mpp.File
			// memory should never become fragmented.
			//
			// Without this step, the custom property set from the previous file is referenced, so the cost field 
			// indicators are lost for the current file unless the analyze modify step is taken again.
			if (ParentGrid.mFile!=null)
				Custom = (CustomField)(mColumn.Parent.ResourceFlag ? 
					ParentGrid.mFile.Resource_Custom_Fields[mColumn.FieldType] : 
					ParentGrid.mFile.Task_Custom_Fields[mColumn.FieldType]);

			// The Column object must not be null
			if (mColumn == null)
				throw new Exception("mColumn can't be null");
			
			//  ParentGrid must not be null.
			if (ParentGrid == null)
				throw new Exception("ParentGrid can't be null");
			
			mFont = style.CellFont;
			mColor = style.CellColor;
			
			SetTitle();
		}

		public void SetTitle()
		{
			// A field type of 65535 marks a column with no field; it gets an empty title and zero
			// width.
			if (FieldType != 65535)
			{
				// determines whether this column is predefined with an image in its cells
				HasImage = 
					(FieldType == 205 && ColumnType == ClassType.TaskColumn) || 
					(FieldType == 86 && ColumnType == ClassType.ResourceColumn);

				// determines whether this column is predefined with an ID number in its cells
				bool HasID = 
					(FieldType == 23 && ColumnType == ClassType.TaskColumn) || 
					(FieldType == 0 && ColumnType == ClassType.ResourceColumn);

				// A title stored in the column wins over every other source, even for image and ID
				// columns.
				if (mColumn.Title != null && mColumn.Title != string.Empty)
				{
					// use the title from Microsoft Project
					Title = mColumn.Title;
				}
				else if (!HasImage && !HasID)
				{
					// Ask the column titles object to convert the FieldType value to a string.
					if (ParentGrid.mFile != null)
					{
						if (ColumnType == ClassType.TaskColumn ? 
							ParentGrid.mFile.ColumnsTask.ContainsKey(mColumn.FieldType) :
							ParentGrid.mFile.ColumnsResource.ContainsKey(mColumn.FieldType))
						{
							// use the title from the file's Columns collection
							ColumnTitle ct;
							if (ColumnType == ClassType.TaskColumn)
								ct = ParentGrid.mFile.ColumnsTask[mColumn.FieldType];
							else
								ct = ParentGrid.mFile.ColumnsResource[mColumn.FieldType];

							// A custom name from the file replaces the built-in name only when the
							// file marks it as present.
							Title = ct.HasCustom ? ct.CustomName : ct.Name;
						}
						else
						{
							// use the translated default since the custom field names are not available
							Title = ColumnType == ClassType.TaskColumn ?
								mColumnTitles.TASK_COLUMNS[mColumn.FieldType] :
								mColumnTitles.RESOURCE_COLUMNS[mColumn.FieldType];
						}
					}
					else
					{
						// no file is available, so use the translated default
						Title = ColumnType == ClassType.TaskColumn ?
							mColumnTitles.TASK_COLUMNS[mColumn.FieldType] :
							mColumnTitles.RESOURCE_COLUMNS[mColumn.FieldType];
					}
				}
			}
			else
			{
				Title = "";
				// This goes through the Width setter, so mColumn.Width becomes 0 and Draw then
				// skips this column entirely.
				Width = 0;
			}

			mFormat = new sbDrawing.StringFormat();
			// AlignTitle is taken as one more than the StringAlignment value, so 1 gives Near, 2
			// gives Center and 3 gives Far.
			mFormat.Alignment = (sbDrawing.StringAlignment)(AlignTitle - 1); //do minus one to match StringAlignment enum value style
			// Allow paragraph formatting by setting the StringFormatFlags member to LineLimit, NoWrap or '0' for all lines
			if(Height>18)
				mFormat.FormatFlags = sbDrawing.StringFormatFlags.LineLimit; 
			if (TextWrapping)
				mFormat.Trimming = sbDrawing.StringTrimming.Word;
		}
		
		public Column GetColumnBase()
		{
			return mColumn;
		}


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TColumn));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(15, 13);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		}

		public void Draw(sbDrawing.Graphics g, int x)
		{
			Draw(g, x, 0, false,100,100);
		}
		
		private bool HasImage = false;
		public void Draw(sbDrawing.Graphics g, int x, int y, bool print, int xZoom, int yZoom)
		{
			if (Width > 0)
			{
				if (mFont == null)
					mFont = new sbDrawing.Font("Arial", (float)7.9);
				if (mFormat == null)
					mFormat = new sbDrawing.StringFormat();

				sbDrawing.SolidBrush backBrush;
				
				// save default font
				sbDrawing.Font fsave = mFont;
				
				// use zoom on font
				mFont = new sbDrawing.Font(fsave.Name, fsave.Size*yZoom/100, fsave.Style);
				
				if (!print)
					backBrush = new sbDrawing.SolidBrush(Selected ? SystemColors.ControlDark : SystemColors.Control);
				else
					backBrush = new sbDrawing.SolidBrush(sbDrawing.Color.White);
				
				// Width and height are scaled by percent, so at xZoom 150 a 63 pixel column is
				// drawn 94 pixels wide.
				sbDrawing.Rectangle rBack = new sbDrawing.Rectangle(x, y, Width*xZoom/100, Height*yZoom/100);
				
				g.FillRectangle(backBrush, rBack);
				
				if (!print)
					ControlPaint.DrawBorder3D(g, rBack, Border3DStyle.RaisedInner);
				else
					ControlPaint.DrawBorder(g, new sbDrawing.Rectangle(rBack.Left-1, rBack.Top, rBack.Width+1, rBack.Height), sbDrawing.Color.LightGray, ButtonBorderStyle.Solid);

				// With no screen parent the grid counts as the lower screen, so filter colouring
				// and the filter button are still allowed.
				bool IsLowerScreen = ParentGrid.ScreenControlParent!=null?!ParentGrid.ScreenControlParent.IsLower:true;
				if (HasImage)
				{
					// The image list is built on the first draw of an image column and kept
					// for later draws.
					if (imageList == null)
						InitializeComponent();
					sbDrawing.Rectangle rImage = new sbDrawing.Rectangle(x+2*xZoom/100, y+3*yZoom/100, imageList.Images[0].Width * xZoom/100, imageList.Images[0].Height * yZoom /100);
					g.DrawImage(imageList.Images[0], rImage);
				}
				else
				{
					rBack.Y+= 2;
					rBack.Width+= 1;
					rBack.Height-= 4;
					
					// Unless wrapping is on, the text box is limited to 16 pixels high so a tall
					// header shows a single line.
					if (rBack.Height > 16 && !TextWrapping)
						rBack.Height = 16;
					if (rBack.Width > 3 && rBack.Height > 3 && Title != null)
					{
						// Any failure while reading the filter state or drawing the title is
						// swallowed, so the header is painted without its text.
						try
						{
							// If the currently selected view is not null, check if this cell is filtered.
							if (Global.app.activeView.View != null)
							{
								ColumnAutoFilter caf = Global.app.upperView.View.AutoFilter.Columns[FieldType] as ColumnAutoFilter;
							
								// If this cell is filtered, make the text blue.
								if (caf != null && caf.IsActive && IsLowerScreen != false)
								{
									g.DrawString(Title, mFont, new sbDrawing.SolidBrush(sbDrawing.Color.Blue), rBack, 
										mFormat);
								}
								else
								{
									g.DrawString(Title, mFont, new sbDrawing.SolidBrush(mColor), rBack, mFormat);
								}
							}
							else
							{
								g.DrawString(Title, mFont, new sbDrawing.SolidBrush(mColor), rBack, mFormat);
							}
						}					
						catch
						{
							// Nothing to do for now.
						}
					}
				}	
				mFont = fsave;
			
				//Manage Autofilter button
				bool hasFilter = ParentGrid.mFile!=null? (ParentGrid.mFile.AutoFilterActive && (Global.app.upperView.View!=null)): false;
				AutoFilterButton_Activate(hasFilter && IsLowerScreen ,x,y);
			}
		}
		//Activate/Desactivate button
		public void AutoFilterButton_Activate (bool Active,int x,int y)
		{
			//if necessary, active it in droict position
			if (Active && AutoFilterButton == null)
				AutoFilterButton = new TAutoFilterButton(ParentGrid,this);
			
			//if activated, clearfix corresponding column position
			if (Active)
			{
				int px=x;
				int py=y;
				int pw=Width;
				int ph=Height;

				// Active is always true here, so the button is made visible and then placed over
				// the whole header rectangle.
				AutoFilterButton.ButtonVisible = Active;
				AutoFilterButton.SetNewPosition(px, py,pw,ph);
			}
			else	
			{
				//clear button
				if (AutoFilterButton!=null)
					AutoFilterButton.Dispose();
			}
		}
		public override string ToString()
		{
			if (Title != null)
				return Title.Replace(",", " ");
			else
				return "";
		}
		
		public void Dispose()
		{
			// Only the list is emptied; the cells themselves are not disposed here.
			Cells.Clear();
			
			if (imageList != null)
				imageList.Dispose();
			if (AutoFilterButton != null)
				AutoFilterButton.Dispose();
			if (mFont != null)
				mFont.Dispose();
		}
		
	}
}
