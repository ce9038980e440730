/*
 * A grid cell that pulls its display text from its row on first use, measures it, and paints it as
 * text, indicator images, or underlined hyperlink text. The cell paints with background, indent,
 * outline plus/minus glyph and grid lines. SharedConstruct reads the column's field type and the
 * row's tag to decide whether the cell shows images instead of text, indents, shows a plus/minus
 * glyph or acts as a hyperlink. It then builds the image list and tooltip and takes font, colour
 * and background from the view's text style. Text is loaded by SetText, which also flags URL-like
 * strings, and the pixel width is cached in _TextWidth until text or column width changes. Draw
 * renders at percentage zoom by swapping in a scaled font and restoring the original afterwards,
 * while OverHyperlink and ShowTooltip answer mouse hit tests using the same layout rules.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

using Velvario.HPV7.Mpp;
using static Velvario.HPV7.Mpp.DrawShape;
using static Velvario.HPV7.Mpp.Group;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class TCell:IDisposable
	{
		#region Publics fields
		public TColumn PColumn;
		public TRow PRow;
		public bool Selected;
		public bool Fixed;
		public bool Focused;
		
		/// <summary>
		/// Null means the text has not been loaded yet; the Text getter then calls SetText. If the
		/// row returns null, every later read fetches again.
		/// </summary>
		string _Text = null;
		string _Tooltip = "";
		
		public Object Tag;
		#endregion

		#region static readonly attributes
		/// <summary>
		/// Used only for the overflow marker; NoWrap keeps the row of hash signs on one line so it
		/// is cut at the cell edge.
		/// </summary>
		public static StringFormat StringFormatForSharpSigns = new StringFormat(StringFormatFlags.NoWrap);
		public static Font FontArial = new Font("Arial",7.5F);
		/// <summary>
		/// A 1x1 bitmap gives a Graphics that MeasureString can use without any visible control;
		/// every cell shares it.
		/// </summary>
		static public Bitmap BitmapForGraphics = new Bitmap(1, 1);
		static public Graphics GraphicsForMeasurement = Graphics.FromImage(BitmapForGraphics);
		#endregion

		#region Properties
		/// <summary>
		/// Setting a non-null value clears and recomputes the cached width; setting null makes the
		/// next read reload from the row.
		/// </summary>
		public string Text
		{ 
			get 
			{
				if(_Text == null)
				{
					SetText();
				}
				return _Text;
			}
			set 
			{ 
				_Text = value;
				if(_Text != null)
				{
					ResetTextWidth();
				}
			}
		}
		
		public string Tooltip 
		{ 
			// For an unloaded text cell, reading Text runs SetText, which fills the tooltip as a
			// side effect before it is returned.
			get 
			{
				if(_Text==null && !UseImages)
				{
					Tooltip = Text;
				}
				return _Tooltip; 
			}
			set { _Tooltip = value; }
		}
		
		/// <summary>
		/// AlignData is one-based while StringAlignment runs Near=0, Center=1, Far=2, so AlignData
		/// 2 gives Center.
		/// </summary>
		StringAlignment Alignment 
		{ 
			get 
			{ 
				return (StringAlignment)(PColumn.AlignData - 1);
			}
		}

		bool UseIndent;

		/// <summary>
		/// Only indenting cells indent: the row's own indent when IndentName is set, otherwise 14;
		/// 14 is taken off when outline symbols are hidden, floored at 0. Example: Indent 42 with
		/// symbols hidden gives 28.
		/// </summary>
		public int Indent 
		{ 
			get 
			{
				int i = 0;
				if(UseIndent)
				{
					if (PRow.IndentName)
					{
						i = PRow.Indent;
					}
					else
					{
						i = 14;
					}
					if (!PRow.ShowOutlineSymbols)
					{
                        i -= 14;
					}
				}
				if(i<0) i = 0;
				return i;
			}
		}

		/// <summary>
		/// Image cells overflow when the column is narrower than the icon strip; text cells measure
		/// how many characters fit in the width less indent and 3 pixels of padding. A clone of
		/// mFormat is used so the shared format is not touched.
		/// </summary>
		public bool TextIncomplete
		{
			get
			{
				if(UseImages)
				{
					return Width < TextWidth;
				}
				else
				{
					StringFormat mFormat = (StringFormat)this.mFormat.Clone();
					int charactersFitted, linesFitted;
					GraphicsForMeasurement.MeasureString(Text, mFont, new SizeF(Width - Indent - 3, Height), mFormat, out charactersFitted, out linesFitted);
					return Text == null? false : charactersFitted < Text.Length;
				}
			}
		}
		
		/// <summary>
		/// -1 marks the cached width as stale.
		/// </summary>
		int _TextWidth = -1;
		public int TextWidth 
		{ 
			// Recomputed when stale or when text is unloaded. Image cells use 4 + 18 per image,
			// text cells 4 + measured width; both then add Indent + 6, plus 1 for bold. Example: 3
			// images, no indent, regular font gives 4 + 54 + 6 = 64.
			get 
			{
				if(_TextWidth == -1 || _Text == null)
				{
					if (UseImages)
					{
						_TextWidth = 4 + Images.Count * 18;
					}
					else
					{
						if(Text != null)
						{
							_TextWidth = 4 + (int)GraphicsForMeasurement.MeasureString(Text, mFont).Width;
						}
					}
					_TextWidth += Indent+6;
					if(mFont.Bold)
					{
						_TextWidth++;
					}
				}
				return _TextWidth;
			}			
		}
		
		public int Height
		{
			get { return PRow.Height; }
		}
		
		public int Width
		{
			get { return PColumn.Width; }
		}	
		#endregion
		
		#region Constructors
		public TCell(TColumn _Column, TRow _Row) 
		{
			SharedConstruct(_Column,_Row, null);
		}
		public TCell(TColumn _Column, TRow _Row, Object _Tag) 
		{
			SharedConstruct(_Column,_Row, _Tag);
		}
		
		/// <summary>
		/// Order matters: UseImages and GI must be set before SetImages reads them. The hyperlink
		/// field list sets HasHyperlink before SetImages may also set it.
		/// </summary>
		public void SharedConstruct(TColumn _Column, TRow _Row, Object _Tag) 
		{
			PColumn = _Column;
			PRow = _Row;
			Tag = _Tag;

			// Only these two field/column combinations, or a column with graphical indicators
			// whose row tag matches its column type, draw images instead of text.
			UseImages = PColumn.FieldType == 205 && PColumn.ColumnType == ClassType.Task ||
				PColumn.FieldType == 86 && PColumn.ColumnType == ClassType.Resource;
			GI = PColumn.Indicators != null &&
				(PColumn.ColumnType == ClassType.Task? PRow.Tag is Task : PRow.Tag is Resource);
			UseImages = UseImages || GI;
			// Indenting and the plus/minus glyph share one condition, so the same columns get
			// both.
			UseIndent = PColumn.FieldType == 14 && PColumn.ColumnType == ClassType.Task ||
				PColumn.FieldType == 1 && PColumn.ColumnType == ClassType.Resource;

            ShowPlusMinus = PColumn.FieldType == 14 && PColumn.ColumnType == ClassType.Task ||
                PColumn.FieldType == 1 && PColumn.ColumnType == ClassType.Resource;

          
            // These field types count as hyperlink fields whatever their text holds.
            switch (PColumn.FieldType)
            {
                case 138:
                case 139:
                case 140:
                case 141:
                case 217:
                case 218:
                case 219:
                case 220:
                    HasHyperlink = true;
                    break;
            }

            Images = SetImages();

			// A grid with no ScreenControlParent is styled as the upper pane.
			bool IsUpper = true;
			if(PRow.ParentGrid.ScreenControlParent!=null)
				IsUpper = !PRow.ParentGrid.ScreenControlParent.IsLower;
			TextStyle style = TextStyles.GetStyle(this, PRow.ParentGrid.mView, IsUpper);
			mFont = style.CellFont;
			// Falls back to the shared Arial font when the style gives none.
			if(mFont == null) mFont = FontArial;
			mColor = style.CellColor;
			mBack = style.CellBackground;
			mFormat = new StringFormat();
			mFormat.Alignment = Alignment;
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes every image in Images, empties the list, and disposes the cell's font.
		/// </summary>
		public void Dispose()
		{
			if(Images != null)
			{
				foreach(Image img in Images)
				{
					img.Dispose();
				}
				Images.Clear();
			}
			if(mFont != null)
			{
				mFont.Dispose();
			}
		}

		#endregion

		/// <summary>
		/// Clears the cache and reads TextWidth at once so the width is recomputed now; the empty
		/// if only forces the getter.
		/// </summary>
		public void ResetTextWidth()
		{
			_TextWidth = -1;
			if(TextWidth<0) { }; // Dummy
		}

		Font mFont;
		Color mColor;
		HatchBrush mBack;

		public bool HasHyperlink;
		private int HyperIndex = -1;
		/// <summary>
		/// CellType is refreshed on every call. Text cells fetch their text from the row and flag
		/// hyperlinks, while image cells only refresh the width. The column title is updated last
		/// in both cases.
		/// </summary>
		public void SetText()
		{
            // Matches a scheme such as http, https, mailto or file, a colon, optional slashes or
            // backslashes, then URL characters.
            Regex Myregex = new Regex(@"((mailto|https?|ftp|gopher|telnet|file):((//)|(\\\\)|())+[\w\d:#@%/;$()~_?\+-=\\\.&]*)");
			string LastText = _Text;
			CellType = PRow.GetCellType(PRow.GetFieldID(PColumn.FieldType));
			if(!UseImages) 
			{
				_Text = PRow.GetText(PColumn.FieldType, PColumn.Fixed);

                // Only string fields are checked, and the indented name columns (Task 14, Resource
                // 1) are never flagged as hyperlinks.
                if (GetFieldType.GetType(PColumn.FieldType, PColumn.ColumnType) == GetFieldType.MPPType.String)
                {
                    switch (PColumn.ColumnType)
                    {
                        case ClassType.Task:
                            if (PColumn.FieldType != 14)
                            {
                                if (_Text != null && Myregex.IsMatch(_Text))
                                {
                                    isHyperlink = true;
                                }
                            }
                            
                            break;
                        case ClassType.Resource:
                            if (PColumn.FieldType != 1)
                            {
                                if (_Text != null && Myregex.IsMatch(_Text))
                                {
                                    isHyperlink = true;
                                }
                            }                            
                            break;

                        default:
                            break;
                    }

                }
				
				// Value comparison, so the width cache survives a reload that returns the same
				// text.
				if(_Text != LastText)
				{
					ResetTextWidth();
				}
				if(!UseImages)
				{
					Tooltip = _Text;
				}
			}
			else
			{
				ResetTextWidth();
			}
			PColumn.SetTitle();
		}

        public bool isHyperlink;
        bool GI;

		/// <summary>
		/// Returns null for text cells. For image cells there are three branches: a task row, a
		/// resource row (both only with Tag2 null) and an assignment row in Tag2. Each branch adds
		/// icons in a fixed order and joins tooltip lines with newlines.
		/// </summary>
		ArrayList SetImages()
		{
			ArrayList al = null;
			if(UseImages)
			{
				al = new ArrayList();
				if(PRow.Tag2 == null && PRow.Tag != null && PRow.Tag is Task && !((Task)PRow.Tag).IsNull)
				{
					Task t =(Task)PRow.Tag;
					StringBuilder tp = new StringBuilder();
					if(!GI)
					{
						if(t.IsSubproject)
						{
							// Icon order for tasks is subproject, then constraint/deadline or
							// complete, then recurring, notes, hyperlink and calendar.
							// OverHyperlink relies on this order through HyperIndex.
							al.Add(Indicators.tasktype.Images[2]);
							if(tp.Length != 0) tp.Append("\n");
							tp.Append(PRow.mppFile.Lang.ValueForKey("kTooltip_Indicators_Subproject").Replace("%1",t.SubprojectFile));
						}
						// Constraint and deadline icons appear only while the task is under 100
						// percent; a finished task shows the complete icon instead.
						if(t.PercentComplete.Percent < (decimal)100)
						{
							if(t.ConstraintType != null)
							{
								// Fixed-date and no-later-than constraints use image 1,
								// no-earlier-than constraints image 0; other constraint types add
								// nothing.
								switch(t.ConstraintType.Type)
								{
									case ConstraintTypeEnum.Must_Start_On:
									case ConstraintTypeEnum.Must_Finish_On:
									case ConstraintTypeEnum.Start_No_Later_Than:
									case ConstraintTypeEnum.Finish_No_Later_Than:
										al.Add(Indicators.constraint.Images[1]);
										if(tp.Length != 0) tp.Append("\n");
										tp.Append(PRow.mppFile.Lang.ValueForKey("kTooltip_Indicators_Constraint").Replace("%1",t.ConstraintType.ToString(Global.lang)).Replace("%2",t.ConstraintDate.ToShortDateString()));
										break;
									case ConstraintTypeEnum.Start_No_Earlier_Than:
									case ConstraintTypeEnum.Finish_No_Earlier_Than:
										al.Add(Indicators.constraint.Images[0]);
										if(tp.Length != 0) tp.Append("\n");
										tp.Append(PRow.mppFile.Lang.ValueForKey("kTooltip_Indicators_Constraint").Replace("%1",t.ConstraintType.ToString(Global.lang)).Replace("%2",t.ConstraintDate.ToShortDateString()));
										break;
								}
							}
							// The deadline icon shows only when a real deadline falls before the
							// task's finish.
							if(t.Deadline != null && t.Deadline.Date != DateTime.MinValue && t.Deadline.Date != DateTime.MinValue && t.Deadline.Ticks < t.Finish.Ticks)
							{
								al.Add(Indicators.miscellaneous.Images[0]);
								if(tp.Length != 0) tp.Append("\n");
								tp.Append(PRow.mppFile.Lang.ValueForKey("kTooltip_Indicators_Deadline").Replace("%1",t.Finish.ToShortDateString()).Replace("%2", t.Deadline.ToShortDateString()));
							}
						}
						else
						{
							al.Add(Indicators.tasktype.Images[1]);
							if(tp.Length != 0) tp.Append("\n");
							tp.Append(PRow.mppFile.Lang.ValueForKey("kTooltip_Indicators_Complete").Replace("%1",t.Finish.ToShortDateString()));
						}

						if(t.RecurringTask != null)
						{
							al.Add(Indicators.tasktype.Images[6]);
							if(tp.Length != 0) tp.Append("\n");
							tp.Append(PRow.mppFile.Lang.ValueForKey("kTooltip_Indicators_Reccuring").Replace("%1",t.RecurringTask.NumberOfOccurances.ToString()).Replace("%2",t.RecurringTask.StartDate.ToShortDateString()).Replace("%3",t.RecurringTask.FinishDate.ToShortDateString()));
						}
						if(t.Notes != null && t.Notes != string.Empty)
						{                           
							al.Add(Indicators.miscellaneous.Images[3]);
							// The RTF notes are turned into plain lines by a RichTextBox. At most
							// six tooltip lines of up to 64 characters are kept, with long lines
							// split. Example: one 150-character line becomes 64, 64 and 22
							// characters.
							RichTextBox rtf = new RichTextBox();
							rtf.Rtf = t.Notes;
							if(tp.Length != 0) tp.Append("\n");
							tp.Append(PRow.mppFile.Lang.ValueForKey("kFRMTaskInfo_Notes_Notes"));
							string[] s = new string[6];
							int z = 0;
							for(int i = 0; i < rtf.Lines.Length;i++)
							{
								int j = 0;
								while(rtf.Lines[i].Length > j + 64)
								{
									s[z] =  rtf.Lines[i].Substring(j, 64);
									j+=64;
									z++;
									if(z == 6) break;
								}
								if(z == 6) break;
								s[z] = rtf.Lines[i].Substring(j, rtf.Lines[i].Length - j);
								z++;
								if(z == 6) break;
							}
							for(int i = 0;i < z; i++)
							{
								if(tp.Length != 0) tp.Append("\n");
								tp.Append(s[i]);
							}
							rtf.Dispose();
						}
						if(t.Hyperlink != null && t.Hyperlink != string.Empty)
						{
							HasHyperlink = true;
							// Records the hyperlink icon's slot before adding it, so OverHyperlink
							// can find it later.
							HyperIndex = al.Count;
							al.Add(Indicators.miscellaneous.Images[1]);
							if(tp.Length != 0) tp.Append("\n");
							// In the Gantt control and upper timeline the tooltip reads as a jump
							// target; elsewhere it shows the raw hyperlink.
							if(Global.app.activeView.View.ScreenType == ScreenTypes.ControlGantt || Global.app.activeView.View.ScreenType == ScreenTypes.TimelineUpper)
							{
								tp.Append("Jump to '" + t.Hyperlink + "'");
							}
							else
							{
								tp.Append(t.Hyperlink);
							}
						}
						if(t.TaskCalendar != null)
						{
							al.Add(Indicators.tasktype.Images[0]);
							if(tp.Length != 0) tp.Append("\n");
							tp.Append(PRow.mppFile.Lang.ValueForKey("kTooltip_Indicators_Calendar").Replace("%1",t.TaskCalendar.Name));
						}
					}
					else
					{
						// Indicator columns show a single image chosen by the indicator rules; the
						// tooltip holds the field value only when ShowValues is set.
						al.Add(GraphicalIndicators.Images.Images[PColumn.Indicators.GetImageID(t)]);
						tp.Append(PColumn.Indicators.ShowValues? PRow.GetText(PColumn.FieldType, PColumn.Fixed) : "");
					}
					Tooltip = tp.ToString();
				}
				if(PRow.Tag2 == null && PRow.Tag != null && PRow.Tag is Resource && !((Resource)PRow.Tag).IsNull)
				{
					Resource r =(Resource)PRow.Tag;
					StringBuilder tp = new StringBuilder();
					if(!GI)
					{
						if(r.Hyperlink != null && r.Hyperlink != string.Empty)
						{
							HasHyperlink = true;
							HyperIndex = al.Count;
							al.Add(Indicators.miscellaneous.Images[1]);
							if(tp.Length != 0) tp.Append("\n");
							if(Global.app.activeView.View.ScreenType == ScreenTypes.ControlGantt || Global.app.activeView.View.ScreenType == ScreenTypes.TimelineUpper)
							{
								tp.Append("Jump to '" + r.Hyperlink + "'");
							}
							else
							{
								tp.Append(r.Hyperlink);
							}
						}
						if(r.Notes != string.Empty)
						{
							al.Add(Indicators.miscellaneous.Images[3]);
							RichTextBox rtf = new RichTextBox();
							rtf.Rtf = r.Notes;
							if(tp.Length != 0) tp.Append("\n");
							tp.Append(PRow.mppFile.Lang.ValueForKey("kFRMTaskInfo_Notes_Notes"));
							string[] s = new string[6];
							int z = 0;
							for(int i = 0; i < rtf.Lines.Length;i++)
							{
								int j = 0;
								while(rtf.Lines[i].Length > j + 64)
								{
									s[z] =  rtf.Lines[i].Substring(j, 64);
									j+=64;
									z++;
									if(z == 6) break;
								}
								if(z == 6) break;
								s[z] = rtf.Lines[i].Substring(j, rtf.Lines[i].Length - j);
								z++;
								if(z == 6) break;
							}
							for(int i = 0;i < z; i++)
							{
								if(tp.Length != 0) tp.Append("\n");
								tp.Append(s[i]);
							}
							rtf.Dispose();
						}
					}
					else
					{
						al.Add(GraphicalIndicators.Images.Images[PColumn.Indicators.GetImageID(r)]);
						tp.Append(PColumn.Indicators.ShowValues? PRow.GetText(PColumn.FieldType, PColumn.Fixed) : "");
					}
					Tooltip = tp.ToString();
				}
				// Assignment rows only ever get a notes icon.
				if(PRow.Tag2 != null && PRow.Tag2 is ResourceAssignment)
				{
					ResourceAssignment ra = (ResourceAssignment)PRow.Tag2;
					StringBuilder tp = new StringBuilder();
					if(!GI)
					{
						if(ra.Notes != null && ra.Notes != string.Empty)
						{
							al.Add(Indicators.miscellaneous.Images[3]);
							RichTextBox rtf = new RichTextBox();
							rtf.Rtf = ra.Notes;
							if(tp.Length != 0) tp.Append("\n");
							tp.Append(PRow.mppFile.Lang.ValueForKey("kFRMTaskInfo_Notes_Notes"));
							string[] s = new string[6];
							int z = 0;
							for(int i = 0; i < rtf.Lines.Length;i++)
							{
								int j = 0;
								while(rtf.Lines[i].Length > j + 64)
								{
									s[z] =  rtf.Lines[i].Substring(j, 64);
									j+=64;
									z++;
									if(z == 6) break;
								}
								if(z == 6) break;
								s[z] = rtf.Lines[i].Substring(j, rtf.Lines[i].Length - j);
								z++;
								if(z == 6) break;
							}
							for(int i = 0;i < z; i++)
							{
								if(tp.Length != 0) tp.Append("\n");
								tp.Append(s[i]);
							}
							rtf.Dispose();
						}
					}
					Tooltip = tp.ToString();
				}
			}
			return al;
		}

		ArrayList Images;
		bool UseImages;
		public Type CellType;
		private StringFormat mFormat;
		/// <summary>
		/// Column width at the last draw, used to notice resizing.
		/// </summary>
		private int mOldWidth = -1;
		
		public bool ShowPlusMinus;

		/// <summary>
		/// Adds text lines to the row until its height covers the measured text height, then
		/// reports the new count to the grid once. The loop exits only when PRow.Height reaches
		/// that height, so it depends on Height growing with Rows.
		/// </summary>
		public void EnlargeTheRowToFitLargeFonts(bool InvalidateScreenControl)
		{
			if(PRow.ParentGrid.ScreenControlParent.CanResizeRowsInGrid)
			{

				float maxsize = GraphicsForMeasurement.MeasureString(Text, mFont).Height;

				
				bool SizeChanged = false;
				while(PRow.Height < maxsize)
				{
					PRow.Rows++;
					SizeChanged = true;
				}
				if(SizeChanged) PRow.ParentGrid.RaiseNumberOfRowsForRowChanged(PRow.ParentGrid.TRows.IndexOf(PRow), PRow.Rows, InvalidateScreenControl);
			}
		}
		

		/// <summary>
		/// Screen drawing at 100 percent with light grey grid lines, indent and plus/minus allowed.
		/// </summary>
		public void Draw(Graphics g, int x, int y)
		{
			Draw(g, x, y, false, 100, 100);
		}
		public void Draw(Graphics g, int x, int y, Pen mVPen, Pen mHPen, bool allowIndent, bool allowPlusMinus)
		{
			Draw(g, x, y, false, 100, 100, mVPen, mHPen, allowIndent, allowPlusMinus);
		}
		public void Draw(Graphics g, int x, int y, bool print, int xZoom, int yZoom)
		{
			Draw(g,x,y,print,xZoom,yZoom, Pens.LightGray,Pens.LightGray, true, true);
		}
		/// <summary>
		/// Paints background, content, grid lines, group strips and focus frame in that order, each
		/// over the last. Visible rows with zero-width columns draw nothing.
		/// </summary>
		public void Draw(Graphics g, int x, int y, bool print, int xZoom, int yZoom, Pen mVPen, Pen mHPen, bool allowIndent, bool allowPlusMinus)
		{
			// Grouping applies only in a grouped view and only to columns at or right of the name
			// column.
			bool GroupByColumn = PColumn.ParentGrid.mView != null && !PColumn.ParentGrid.HasNoGroup && 
				PColumn.ParentGrid.IndexOfNameColumnValue != -1 && PColumn.ParentGrid.TColumns.IndexOf(PColumn)>=PColumn.ParentGrid.IndexOfNameColumnValue;
			if(PRow.Visible && Width > 0)
			{
				// Reading Text loads it before the row is resized to fit it.
				string w = Text;
				EnlargeTheRowToFitLargeFonts(true);
				int Zoom = (xZoom+yZoom)/2;
				// The smaller zoom scales font and images so they do not outgrow either axis.
				int szoom = Math.Min(xZoom, yZoom); // for step
				if(mOldWidth != PColumn.Width)
				{
					ResetTextWidth();
					mOldWidth = PColumn.Width;
				}
				// Single-line rows cut by character without wrapping; multi-line rows wrap by word
				// and show only whole lines.
				mFormat.Trimming = PRow.Rows==1? StringTrimming.Character : StringTrimming.Word;
				mFormat.FormatFlags = PRow.Rows>1? StringFormatFlags.LineLimit : StringFormatFlags.NoWrap; 
				// Example: a 120-pixel column at xZoom 150 paints 180 pixels wide.
				int width = Width*xZoom/100;
				int height = Height*yZoom/100;
				Rectangle r = new Rectangle(x, y, width, height);
				Rectangle r2 = r;
				Region old = g.Clip;
				Font oldfont = mFont;
				if(szoom != 100)
				{
					// The scaled font is temporary; it is disposed and the original restored at
					// the end of this method.
					mFont = new Font(oldfont.Name, oldfont.Size*szoom/100, oldfont.Style);
				}
				mFormat.Alignment = Alignment;
				Brush back = null;
				GroupBy gs = null;
				if(GroupByColumn && PRow.Tag != null && PColumn.ParentGrid.TColumns.IndexOf(PColumn) >= PColumn.ParentGrid.IndexOfNameColumnValue)
				{
					if(PRow.Tag is Task)
					{
						gs = (PRow.Tag as Task).GroupStyle;
					}
					else if(PRow.Tag is Resource)
					{
						gs = (PRow.Tag as Resource).GroupStyle;
					}
					if(gs != null)
					{
						// Only the low four bits of CellBackground pick the group colour.
						Color backcolor = ScreenGantt.GetColor(gs.CellBackground & 0xF);
						Color forecolor = Color.White; // no need to use!
						back = ScreenGantt.GetHatchBrush(gs.Pattern, ref backcolor, ref forecolor);
					}
				}
				// Fixed cells look like headers: white when printing, dark when selected, control
				// colour otherwise. They get a raised 3D edge on screen, or a grey border reaching
				// one pixel up when printing.
				if(Fixed)
				{
					if(back == null)
					{
						if(print)
						{
							back = new SolidBrush(Color.White);
						}
						else if(PRow.Selected || PColumn.Selected || Selected)
						{
							back = new SolidBrush(SystemColors.ControlDark);
						}
						else
						{
							back = new SolidBrush(SystemColors.Control);
						}
					}

					g.FillRectangle(back, r);
					if(print)
					{
						ControlPaint.DrawBorder(g, new Rectangle(r.Left, r.Top - 1, r.Width, r.Height + 1), Color.LightGray, ButtonBorderStyle.Solid);
					}
					else
					{
						ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
					}
				}
				else
				{
					if(back == null)
					{
						if(UseImages)
						{
							back = Brushes.White;
						}
						else
						{
							back = mBack;
						}
					}
					if(PRow.Highlighted && Global.app.AppSettings.ShowHighlight)
					{
						g.FillRectangle(print? back : new SolidBrush(XPTheme.SystemColors_CellBackground), r);
					}
					else
					{
						if(!Focused && !print && (PRow.Selected || PColumn.Selected || Selected))
						{
							// Non-fixed fills stop one pixel short on the right and bottom, where
							// the grid lines are drawn later.
							g.FillRectangle(new SolidBrush(XPTheme.SystemColors_CellBackground), r.Left, r.Top, r.Width-1, r.Height-1);
						}
						else
						{
							g.FillRectangle(back, r.Left, r.Top, r.Width-1, r.Height-1);
						}
					}
				}
				// Content is inset by one pixel on every side.
				r.X += 1;
				r.Y += 1;
				r.Width -= 2;
				r.Height -= 2;
				allowIndent = !UseIndent? false : allowIndent;
				if(allowIndent)
				{
					int ind = Indent*xZoom/100;
					r.X += ind;
					r.Width -= ind;		
				}

				// With indent but no plus/minus, the text is moved back left. Italic text keeps 14
				// pixels of it, other text all of it; e.g. Indent 28 at 100 percent leaves italic
				// text 14 pixels in.
				if(allowIndent&&!allowPlusMinus) if(mFont.Italic) r.X -= (Indent - 14)*xZoom/100; else r.X -= Indent*xZoom/100;

				if(r.Width < 1) r.Width = 1;
				if(UseImages)
				{
				    // Icon width comes from the first image scaled by xZoom, 18 when there are
				    // none; only as many icons as fit in width minus 2 are drawn. Example: width
				    // 100, three 18-pixel icons, centred starts at x + 23.
				    int imagewidth = (Images.Count > 0? ((Image)Images[0]).Width*xZoom/100 : 18);
					int nimages = Math.Min(Images.Count, (width-2)/imagewidth);
					int xx = x + 2;
					switch(Alignment)
					{
						case StringAlignment.Near:
							xx = x + 2;
							break;
						case StringAlignment.Center:
							xx = x + (width - nimages * imagewidth)/2;
							break;
						case StringAlignment.Far:
							xx = x + width - 2 - nimages * imagewidth;
							break;
					}
                   
					Rectangle ins = new Rectangle(0,0,width-4,height);
					for(int i = 0;i < nimages;i++)
					{
						Image im = (Image)Images[i];

						// At 100 percent each image is drawn unscaled, clipped to the cell;
						// otherwise it is resized by szoom.
						if(xZoom == 100)
						{
							g.DrawImage(im, xx,y, ins, GraphicsUnit.Pixel);
							xx+= im.Width + 1;
						}
						else
						{
							g.DrawImage(im, xx,y, im.Width*szoom/100, im.Height*szoom/100);
							xx+= imagewidth*szoom/100 + 1;
						}
					}
				}
				else
				{
					// Types other than string, text list, relation list and int show hash signs
					// instead of cut-off text on single-line rows.
					if(CellType != null && CellType != typeof(string) && CellType != typeof(MPPTextList) && CellType != typeof(MPPRelationList) && CellType != typeof(int))
					{
						if(TextIncomplete && mFormat.FormatFlags == StringFormatFlags.NoWrap)
						{
							g.DrawString("########################################", mFont, new SolidBrush(mColor), r, StringFormatForSharpSigns);
						}
						else
						{
							g.DrawString(Text, mFont, new SolidBrush(mColor), r, mFormat);
						}
					}
					else
					{
						switch(PColumn.FieldType)
						{
							case 138:
							case 139:
							case 140:
							case 141:
							case 217:
							case 218:
							case 219:
							case 220:
								// Hyperlink field types use HasHyperlink; other fields use
								// isHyperlink from the URL match. Both draw blue underlined text.
								if(HasHyperlink)
								{
									g.DrawString(Text,new Font(mFont, FontStyle.Underline), new SolidBrush(Color.Blue) ,r, mFormat);
								}
								else
								{
									g.DrawString(Text, mFont, new SolidBrush(mColor), r, mFormat);
								}
								break;
							default:
								if(isHyperlink)
								{
									g.DrawString(Text,new Font(mFont, FontStyle.Underline), new SolidBrush(Color.Blue) ,r, mFormat);
								}
								else
								{
									g.DrawString(Text, mFont, new SolidBrush(mColor), r, mFormat);
								}
								break;
						}
					}
					// The glyph is never printed. Image 0 is used when collapsed or when a
					// subproject must still load, image 1 when expanded. It sits 14 pixels left of
					// the text start and is drawn only if its 9 pixels fit inside the cell.
					allowPlusMinus = !ShowPlusMinus? false : allowPlusMinus;
					if(PRow.HasPlusMinus)
					{
						if(allowPlusMinus && !print)
						{
                            Image i = PlusMinus.Images.Images[0];
							if(!PRow.Expanded || PRow.MustLoadSubProject) i = PlusMinus.Images.Images[0];
							else i = PlusMinus.Images.Images[1];

                            int a = r.X - 14 + 1;
							if(a >= r2.X && a + 9 < r2.Right)
							{
								g.DrawImage(i, a, r.Y+2);
							}
                           
						}
					}
				}
				// Fixed cells already have a border, so only other cells get right and bottom grid
				// lines.
				if(!Fixed)
				{
					g.DrawLine(mVPen, x + width-1, y, x + width-1, y + height - 1);
					g.DrawLine(mHPen, x, y + height - 1, x + width - 1, y + height - 1);
				}
                
				// On the name column of a grouped view, each ancestor row with a group style
				// paints a 14-pixel strip in its group colour, offset by that ancestor's indent.
				// Highlighted rows, and selected rows without focus, are skipped.
				if(GroupByColumn && PColumn.ParentGrid.TColumns.IndexOf(PColumn) == PColumn.ParentGrid.IndexOfNameColumnValue)
				{
                    for (TRow p = PRow.Parent; p != null; p = p.Parent)
                    {
                        if(p.Tag is Task)
                        {
                            gs = (p.Tag as Task).GroupStyle;
                        }
                        else if(p.Tag is Resource)
                        {
                            gs = (p.Tag as Resource).GroupStyle;
                        }
                        if(gs != null && !PRow.Highlighted)
                        {
                            if(!PRow.Selected && !PColumn.Selected && !Selected || Focused)
                            {
                                Color backcolor = ScreenGantt.GetColor(gs.CellBackground & 0xF);
                                Color forecolor = Color.White; // no need to use!
                                Brush back1 = ScreenGantt.GetHatchBrush(gs.Pattern, ref backcolor, ref forecolor);
                                int yy = Math.Max(-15, r2.Left);
                                TCell tc = (TCell)p.Cells[PColumn.ParentGrid.TColumns.IndexOf(PColumn)];
                                if(tc.UseIndent)
                                {
                                    yy += (tc.Indent - 14) * xZoom / 100;
                                }
                                g.FillRectangle(back1, yy, r2.Top, 14 * xZoom / 100, r2.Height+2);
                            }
                        }
                    }

				}
				// The focus frame is a 2-pixel black rectangle, screen only.
				if(Focused && !print)
				{
					using(Pen mp = new Pen(Brushes.Black, 2))
					{
						g.DrawRectangle(mp, x, y, width - 1, height - 1);
					}
				}
				// Disposes the scaled font only when one was made; then restores the original font
				// and the clip.
				if(mFont != oldfont && mFont != null) mFont.Dispose();
				mFont = oldfont;
				g.SetClip(old, CombineMode.Replace);
			}
		}

		public bool ShowTooltip()
		{
			return TextIncomplete || UseImages;
		}

		/// <summary>
		/// Text cells count any non-empty text as a hit. Image cells rebuild the icon layout at a
		/// fixed 18 pixels with x measured from the cell's left edge, and hit when X lies within 16
		/// pixels of the hyperlink icon. Example: Near alignment, HyperIndex 2 covers 38 to 54.
		/// </summary>
		public bool OverHyperlink(Point mPoint)
		{
			if(Images == null)
			{
				return Text != "";
			}
			else
			{
				bool retval = false;
				int nimages = Math.Min(Images.Count, (Width-2)/18);
				int x = 0;
				int xx = x + 2;
				switch(Alignment)
				{
					case StringAlignment.Near:
						xx = x + 2;
						break;
					case StringAlignment.Center:
						xx = x + (Width - nimages * 18)/2;
						break;
					case StringAlignment.Far:
						xx = x + Width - 2 - nimages * 18;
						break;
				}
				if(HyperIndex < nimages)
				{
					xx += HyperIndex*18;
					if(mPoint.X >= xx && mPoint.X <= xx+16)
						retval = true;
				}
				return retval;
			}
		}

		/// <summary>
		/// Commas become spaces, so the value cannot split a comma-separated field.
		/// </summary>
		public override string ToString()
		{
			if(Text == null)
			{
				return "";
			}
			else
			{
				return Text.Replace(",", " ");
			}
		}
	}
}
