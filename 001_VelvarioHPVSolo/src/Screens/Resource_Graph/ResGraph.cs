/*
 * Builds and draws a resource usage histogram for one resource at a time, both on screen and
 * across printed pages. Generate picks the resource from resourceList by scroll position.
 * GenerateVisResAll fills a per-day table of peak units over the whole project span,
 * GenerateVisRes folds that table into one value per visible time column, and GenerateLines
 * derives the vertical scale and grid from the largest visible value. DrawLeft paints the axis
 * labels and legend, and DrawRight paints the grid, bars and peak-units band, reading the state
 * Generate left behind. Print works page by page with its own copies (pVisRes, pLines) and the
 * unit's print dates, so the screen's visRes and lines are not touched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Velvario.HPV7.Mpp;

using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Screens.Resource_Graph
{
	public class ResGraph : IDisposable
	{
		/// <summary>
		/// Source name passed to ErrorHandler.ShowError by the methods below.
		/// </summary>
		private string Name = "ResGraph class";
		private MPPFile mFile;

		/// <summary>
		/// English legend captions; SetLanguage replaces them from the language dictionary unless
		/// the language is "En".
		/// </summary>
		private string m_Overallocated = "Overallocated:";
		private string m_Allocated = "Allocated:";
		private string m_PeakUnits = "Peak Units:";

		DateTime startDate;
		DateTime endDate;
		public Unit unit;
		private DateTime hDate;

		private int m_hScroll;
		/// <summary>
		/// Setting the scroll position also recomputes pixelStart as columns times unit width, e.g.
		/// 4 columns of 30 px give 120; unit must already exist, which the constructor ensures.
		/// </summary>
		public int hScroll
		{
			get{return m_hScroll;}
			set
			{
				m_hScroll = value;
				pixelStart = m_hScroll * unit.width;
			}
		}
		private int pixelStart;
		private Point pBackPoint = new Point(0, 0);
		private Point hPoint = new Point(0,0);
		/// <summary>
		/// -1 makes the next Print call start a new run and prepare the print state; Print sets it
		/// to 0 after that, so it must be set back to -1 before printing again.
		/// </summary>
		public int prevLine = -1; // for multipaged printing

		public Zoom zoom;
		/// <summary>
		/// Index of the shown resource, counted after the skipped placeholder row (see resStart).
		/// </summary>
		public int hScrollLeft;
		VisRes visRes;
		VisRes pVisRes; // visible resource for print use
		/// <summary>
		/// Graph data for one resource: allVal holds one row per project day, with [i,0] the peak
		/// units and [i,1] the day's ticks; values holds count entries, one per drawn column, and
		/// peak is the largest of them.
		/// </summary>
		private class VisRes : IDisposable
		{
			public int count = 0;
			public double peak = 0;

			public double[] values = null;
			public double[,] allVal = null;

			public void Dispose()
			{
				values = null;
				allVal = null;
			}
		} // end of 'VisRes'

		/// <summary>
		/// Resource currently drawn; set by Generate and null until a resource is found.
		/// </summary>
		public Resource res;

		Lines lines;
		Lines pLines;
		/// <summary>
		/// Vertical scale: count grid lines, line i at pixel posVal[i,0] labelled posVal[i,1],
		/// running from maxValue at the top down to one step (unitValue) above zero; the zero line
		/// is not in the array. The defaults give 5 lines of 20 up to 100.
		/// </summary>
		public class Lines : IDisposable
		{
			public int count = 5;
			public float[,] posVal;
			public double unitHeight;
			public float maxValue = 100;
			public float unitValue;
			public double scale = 20;

			public void Dispose()
			{
				posVal = null;
			}
		} // end of 'Lines'

		/// <summary>
		/// True when the resource is not a work resource; material values are shown multiplied by 8
		/// and without a percent sign.
		/// </summary>
		private bool isMaterial = false;
		public bool ok = false;
		/// <summary>
		/// 1 when the first list entry is an unnamed placeholder row that the graph skips, else 0.
		/// </summary>
		public int resStart;
		/// <summary>
		/// True when nothing is left to show after skipping the placeholder, e.g. a filter that
		/// matches no resource.
		/// </summary>
		public bool isEmpty;

		private RectangleF textRectangle = new RectangleF(0,0,0,0);
		Font font = new Font("Arial", 9);
		Font fontOver = new Font("Arial", 9, FontStyle.Bold);
		SolidBrush textBrush = new SolidBrush(System.Drawing.Color.Black);
		SolidBrush textBrushOver = new SolidBrush(System.Drawing.Color.Red);
		SolidBrush subTextBrush = new SolidBrush(System.Drawing.Color.Black);

		Font fontSub = new Font("Arial", 8);
		Pen penRectangle = new Pen(Color.Black);
		/// <summary>
		/// When true, a 32-pixel band at the bottom of the plot holds the per-column peak values.
		/// </summary>
		bool peakUnits = true;

		/// <summary>
		/// Holds the resource shown by the last Generate call, or nothing.
		/// </summary>
		public ArrayList selectedItems;
		public ArrayList resourceList;

		/// <summary>
		/// Without a file the graph spans today plus one month, and resStart and isEmpty keep their
		/// defaults; with a file it spans the project's start and finish dates. Localized captions
		/// load first, and the Unit and Zoom built from the start date drive all later column
		/// widths and date steps.
		/// </summary>
		public ResGraph(MPPFile mFile_ref, ViewData mView)
		{
			SetLanguage(false);
			mFile = mFile_ref;
			resourceList = mView.AllResources;
			if(mFile == null)
			{
				startDate = System.DateTime.Today;
				endDate = System.DateTime.Today.AddMonths(1);
			}
			else
			{
				startDate = new DateTime(mFile.ProjectHeader.StartDate.Ticks);
				endDate = new DateTime(mFile.ProjectHeader.FinishDate.Ticks);
				Calculate_resStart();
				//for empty filters...
				isEmpty = ((resourceList.Count - resStart) <= 0);
			}
			hDate = new DateTime(startDate.Ticks);
			
			unit = new Unit(mFile, startDate, false);
			zoom = new Zoom(unit);
			pBackPoint = new Point(0, 0);
			selectedItems = new ArrayList();
		}

		/// <summary>
		/// An entry at index 0 whose Name is null or empty is treated as a placeholder, so resStart
		/// becomes 1; an empty list gives 0.
		/// </summary>
		private void Calculate_resStart()
		{
			resStart = 0;
			if(resourceList.Count > 0)
			{
				if((((Resource)resourceList[0]).Name != null) && (((Resource)resourceList[0]).Name.CompareTo("") != 0))
				{
					resStart = 0;
				}
				else
				{
					resStart = 1;
				}
			}
		}

		/// <summary>
		/// Replaces the shown list, e.g. after filtering, and recomputes resStart and isEmpty; the
		/// graph data is rebuilt only on the next Generate call.
		/// </summary>
		public void SetVisibleResources(ArrayList visibleItems)
		{
			resourceList = visibleItems;
			Calculate_resStart();
			//for empty filters...
			isEmpty = ((resourceList.Count - resStart) <= 0);

		}

		/// <summary>
		/// Recomputes the screen data for the resource at hScrollLeft. resChange must be true when
		/// that resource changed or visRes was never built, because GenerateVisRes does nothing
		/// while visRes is null. With no resource, a default 100% scale is built so the grid still
		/// draws. Errors are shown rather than thrown.
		/// </summary>
		public void Generate(int hWidth, int hHeight, bool resChange)
		{
			ok = true;
			selectedItems.Clear();
			try
			{
				// When the index is outside the list, res keeps the value from the previous call.
				if((resourceList.Count > resStart) && ((hScrollLeft + resStart) < resourceList.Count))
				{
					res = (Resource)resourceList[hScrollLeft + resStart];
				}
				if(res != null)
				{
					isMaterial = !res.IsWork();

					if(resChange)
					{
						GenerateVisResAll(res);
					}
					
					GenerateVisRes(hWidth, hHeight, unit.hDateBottom, false, 1);
					if(visRes != null)
					{
						GenerateLines(hHeight, visRes.peak, false);
					}
					selectedItems.Add(res);
				}
				else
				{
					GenerateLines(hHeight, 1, false);
				}
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError(Name, "Generate", ex);
			}
		}

		/// <summary>
		/// Chooses the grid for a given peak and pixel height, writing to pLines when printing and
		/// to lines otherwise.
		/// </summary>
		private void GenerateLines(int height, double peak, bool IsPrinting)
		{
			try
			{
				Lines l;
				if(IsPrinting)
				{
					this.pLines = new Lines();
					l = pLines;
				}
				else
				{
					this.lines = new Lines();
					l = lines;
				}

				if(peakUnits)
				{
					// The peak-units band takes 32 pixels at the bottom and the header takes 36 at
					// the top; what remains is the plot height.
					height -= 32;
				}
				l.unitHeight = (height - 36);

				// see if height is at least 3 times bigger than default line height
				if(height >= 136)
				{
					// Below 136 pixels the defaults stay: 5 lines of 20, top 100. Material peaks
					// are scaled by 8 to match the bar drawing, and each branch rounds count up.
					// For example, peak 3 gives 24/20 = 1.2, so 2 lines of 20 and a top of 40. At
					// peak 1 or less, count stays 5 with scale 1.6, a top of 8. From 100 up, the
					// step is the peak rounded down to hundreds: peak 250 gives step 200 and
					// 2000/200 = 10 lines.
					if(this.isMaterial)
					{
						if(peak <= 1)
						{
							l.scale = 1.6;
						}
						else if(peak <= 20)
						{
							l.count = (int)(peak * 8 / 20);
							if(l.count != (peak * 8 / 20))
								l.count++;
							l.scale = 20;
						}
						else if(peak <= 40)
						{
							l.count = (int)(peak * 8 / 50);
							if(l.count != (peak * 8 / 50))
								l.count++;
							l.scale = 50;
						}
						else if(peak < 100)
						{
							l.count = (int)(peak * 8 / 100);
							if(l.count != (peak * 8 / 100))
								l.count++;
							l.scale = 100;
						}
						else
						{
							int temp = 100 * (int)(peak / 100);
							l.count = (int)(peak * 8 / temp);
							if(l.count != (peak * 8 / temp))
								l.count++;
							l.scale = temp;
						}
					}
					else
					{
						// Work peaks are fractions of full time, shown as percent. For example,
						// peak 1.5 gives 150/20 = 7.5, rounded up to 8 lines of 20 and a top of
						// 160%; peak 3.1 gives 7 lines of 50, top 350%; peak 25 gives step 200 and
						// 2500/200 = 12.5, so 13 lines and a top of 2600%.
						if(peak <= 1)
						{
							l.count = 5;
							l.scale = 20;
						}
						else if(peak <= 2)
						{
							l.count = (int)(peak * 100 / 20);
							if(l.count != (peak * 100 / 20))
								l.count++;
							l.scale = 20;
						}
						else if(peak <= 4)
						{
							l.count = (int)(peak * 100 / 50);
							if(l.count != (peak * 100 / 50))
								l.count++;
							l.scale = 50;
						}
						else if(peak < 10)
						{
							l.count = (int)(peak * 100 / 100);
							if(l.count != (peak * 100 / 100))
								l.count++;
							l.scale = 100;
						}
						else
						{
							int temp = 100 * (int)(peak / 10);
							l.count = (int)(peak * 100 / temp);
							if(l.count != (peak * 100 / temp))
								l.count++;
							l.scale = temp;
						}
					}
				}
				
				l.maxValue = (float)(l.count * l.scale);

				l.unitHeight = l.unitHeight / l.count;
				l.unitValue = l.maxValue / l.count;

				l.posVal = new float[l.count, 2];

				for(int i = 0; i < l.count; i ++)
				{
					l.posVal[i ,0] = 36 + (int)(i * l.unitHeight);
					l.posVal[i, 1] = l.maxValue - i * l.unitValue;
				}
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError(Name, "GenerateLines", ex);
			}
		}


		/// <summary>
		/// Folds the per-day table into one value per column starting at StartDate; a column shows
		/// the largest daily value in its week, month or year. The screen version makes one more
		/// column than fits, so a partly visible last column is filled; the print version uses the
		/// zoomed unit width (zoom in percent) and only whole columns. Days are matched by exact
		/// tick equality with allVal[j,1], so StartDate must carry the same time of day as the
		/// project start. Exceptions are rethrown with the method name prefixed to the message.
		/// </summary>
		public void GenerateVisRes(int width, int height, DateTime StartDate, bool IsPrinting, int zoom)
		{
			try
			{
				if((res == null) || (visRes == null))
				{
					return;
				}

				int j = 0;
				int uWidth;
				VisRes vRes;
				if(IsPrinting)
				{
					uWidth = this.unit.width * zoom / 100;
					vRes = this.pVisRes;
					vRes.count = width/uWidth;
				}
				else
				{
					uWidth = this.unit.width;
					vRes = this.visRes;
					vRes.count = width/unit.width + 1;
				}

				DateTime iDate = new DateTime(StartDate.Ticks); 

				vRes.values = new double[vRes.count];
				vRes.peak = 0;
				for(int i = 0; i < vRes.count; i++)
				{
					switch(unit.bottomUnitsIndex)
					{
						case 3: // Days
							j = 0;
							vRes.values[i] = 0;
							// Scan forward to the first row not earlier than iDate, stopping at
							// the last row so j stays in range; in day mode a day not found counts
							// as 0.
							for(; (((iDate.Ticks > vRes.allVal[j, 1]) && (j < (vRes.allVal.Length/2 - 1)))); j++);
							if(iDate.Ticks == vRes.allVal[j, 1])
							{
								vRes.values[i] =  vRes.allVal[j, 0];
							}
							if(vRes.peak < vRes.values[i])
							{
								vRes.peak = vRes.values[i];
							}
							iDate = iDate.AddDays(1);
							break;

						case 2: // Weeks
							// j restarts at 0 for each column but not for each day, because the
							// days inside a column only move forward.
							j = 0;
							double value = 0;
							vRes.values[i] = 0;
							for(int z = 0; z < 7; z++)
							{
								for(; (((iDate.Ticks > vRes.allVal[j, 1]) && (j < (vRes.allVal.Length/2 - 1)))); j++);
								if(iDate.Ticks == vRes.allVal[j, 1])
								{
									value =  vRes.allVal[j, 0];
								}
								if(vRes.values[i] < value)
								{
									vRes.values[i] = value;
								}
								iDate = iDate.AddDays(1);
							}
							if(vRes.peak < vRes.values[i])
							{
								vRes.peak = vRes.values[i];
							}
							break;

						case 1: // Months
							j = 0;
							double maxVal = 0;
							int month = iDate.Month;
							vRes.values[i] = 0;
							// A month column covers every remaining day of iDate's month, so a
							// column starting mid-month covers only the rest of it, and iDate ends
							// on the first day of the next month.
							for(; (iDate.Month == month); )
							{
								for(; (((iDate.Ticks > vRes.allVal[j, 1]) && (j < (vRes.allVal.Length/2 - 1)))); j++);
								if(iDate.Ticks == vRes.allVal[j, 1])
								{
									maxVal =  vRes.allVal[j, 0];
								}
								if(vRes.values[i] < maxVal)
								{
									vRes.values[i] = maxVal;
								}
								iDate = iDate.AddDays(1);
							}
							if(vRes.peak < vRes.values[i])
							{
								vRes.peak = vRes.values[i];
							}
							break;
						case 0: // Years
							j = 0;
							double mVal = 0;
							int year = iDate.Year;
							vRes.values[i] = 0;
							// A year column likewise runs to the end of iDate's year.
							for(; iDate.Year == year; )
							{
								for(; (((iDate.Ticks > vRes.allVal[j, 1]) && (j < (vRes.allVal.Length/2 - 1)))); j++);
								if(iDate.Ticks == vRes.allVal[j, 1])
								{
									mVal =  vRes.allVal[j, 0];
								}
								if(vRes.values[i] < mVal)
								{
									vRes.values[i] = mVal;
								}
								iDate = iDate.AddDays(1);
							}
							if(vRes.peak < vRes.values[i])
							{
								vRes.peak = vRes.values[i];
							}
							break;
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception("ResGraph.GenerateVisRes: " + e.Message);
			}
		}
		
		/// <summary>
		/// Builds a fresh visRes whose allVal has one row per day from project start to finish,
		/// inclusive. For example, start Monday 08:00 and finish Wednesday 17:00 give a 2-day span,
		/// so 3 rows at 08:00 on Mon, Tue and Wed. Non-working days, per the resource's calendar or
		/// the project's when the resource has none, get 0. Working days get the peak of the
		/// resource's TPDList over that 24-hour interval. With no calendar at all, the error is
		/// shown and the table stays unfilled.
		/// </summary>
		public void GenerateVisResAll(Resource res)
		{
			try
			{
				if(res == null)
				{
					return;
				}
				this.visRes = new VisRes();
				this.visRes.allVal = new double[(int)(this.mFile.ProjectHeader.FinishDate.Subtract(this.mFile.ProjectHeader.StartDate)).Days + 1, 2];
				DateTime sDate;
				DateTime eDate;
				DateTime endDate;
				sDate = mFile.ProjectHeader.StartDate;
				int i = 0;
				double value;
				MPXCalendar cal = res.ResourceCalendar;
				if(cal == null)
				{
					//Use project's calendar
					cal = res.ParentFile.GetProjectCalendar();
				}

				if(cal == null)
				{
					throw new Exception("Project's calendar is null.");
				}

				while (sDate.Ticks <= this.mFile.ProjectHeader.FinishDate.Ticks )
				{
					eDate = sDate;
					endDate = sDate.AddDays(1);

					value = 0;
					if(cal.isWorkingDate(sDate))
					{
						value = res.TPDList.GetIntervalPeak(eDate, endDate);
					}
					this.visRes.allVal[i, 0] = value;
					this.visRes.allVal[i, 1] = sDate.Ticks; 
					i++;
					sDate = sDate.AddDays(1);
				}
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError(Name, "GenerateVisResAll", ex);
			}
		}

		/// <summary>
		/// Scans every row of pVisRes.allVal, so the result is the largest daily value in the whole
		/// project, not just the printed range; all print pages therefore share one scale.
		/// </summary>
		private double Peak(DateTime startDate, DateTime endDate)
		{
			double peak = 0;
			for(int i = 0; i < pVisRes.allVal.Length/2; i++)
			{
				if(peak < pVisRes.allVal[i, 0])
				{
					peak = pVisRes.allVal[i, 0];
				}
			}
			return peak;
		}


		/// <summary>
		/// Paints the graph pane at the current screen header date over the whole visible clip
		/// area.
		/// </summary>
		public void DrawRight(Graphics g)
		{
			this.DrawRightP(g, unit.hDate, hPoint, (int)g.VisibleClipBounds.Width, (int)g.VisibleClipBounds.Height, false);
		}
		
		
		/// <summary>
		/// Draws header, grid, peak-units band and bars from the state Generate built; lines is
		/// created on demand if Generate never ran.
		/// </summary>
		private void DrawRightP(Graphics g, DateTime hDate, Point hPoint, int hWidth, int hHeight, bool IsPrinting)
		{
			try
			{
				// percent is the resource's max units, 100 when there is no resource; it marks
				// where a work bar turns from allocated to overallocated.
				double percent = 100;
				if(res != null)
				{
					percent = (double)res.MaxUnits.Percent;
				}
				// fills client area with white color
				unit.DrawWhiteBackground(g);

				unit.DrawHeader(g, hDate, hPoint, hWidth, hHeight, IsPrinting, peakUnits);


				// Unit lines
				int i;
				if(peakUnits)
				{
					g.DrawLine(new Pen(Color.Black), 0, hHeight - 32, hWidth, hHeight - 32);
					if(lines == null)
					{
						GenerateLines(hHeight, 1, false); // filter <none> with 100% thershold shows nothing
					}
					for(i = 0; i < lines.count; i++)
					{
						// The grid line whose label matches max units, compared as whole numbers,
						// is drawn two pixels thick for work resources.
						if(((int)lines.posVal[i, 1] == (int)percent) && (res != null) && !isMaterial)
						{
							g.DrawLine(new Pen(Color.Black), 0, lines.posVal[i, 0], g.VisibleClipBounds.Width, lines.posVal[i, 0]);
							g.DrawLine(new Pen(Color.Black), 0, lines.posVal[i, 0] - 1, g.VisibleClipBounds.Width, lines.posVal[i, 0] - 1);
						}
						else
						{
							g.DrawLine(new Pen(Color.Black), 0, lines.posVal[i, 0], g.VisibleClipBounds.Width, lines.posVal[i, 0]);
						}
					}
				}

				if(res == null)
				{
					// With no resource, only the column separators of the peak-units band are
					// drawn.
					for(i = 0; i < hWidth/unit.width + 1; i++)
					{
						g.DrawLine(new Pen(Color.Black), (i + 1) * unit.width, hHeight - 32, (i + 1) * unit.width, hHeight);
					}
					return;
				}

				// unitlines + visual resource
				int j;
				if((visRes != null) && !isEmpty)
				{	
					for(j = 0; j < visRes.count; j++)
					{
						//units lines	
						g.DrawLine(new Pen(Color.Black), (j + 1) * unit.width, hHeight - 32, (j + 1) * unit.width, hHeight);
						if(!isMaterial)
						{
							//values
							if(visRes.values[j] > 0)
							{
								Rectangle r1 = new Rectangle(0, 0, 0, 0);
								double dValue1 = visRes.values[j];
								// Plot height between header (36) and band (32). For example, with
								// hHeight 300, top 160%, max units 100 and value 1.5, the blue
								// part is 232*100/160 = 145 px tall with its top at y 122. The
								// pink part is 232*50/160 = 72 px tall, starting at y 50 above it.
								// The bar ends at y 267, just above the band line at 268.
								double height1 = hHeight - 32 - 36;
								r1.X = j * unit.width + 2;
								r1.Width = unit.width - 4;
								string sValue1 = System.Math.Round(visRes.values[j] * 100.0).ToString() + "%";
								g.DrawString(sValue1, fontSub, textBrush, j * unit.width + 5, hHeight - 30);
								if((dValue1 * 100) > percent)
								{
									r1.Height = (int)(height1 * percent / lines.maxValue);
									r1.Y = 36 + (int)height1 - r1.Height - 1;
									g.FillRectangle(Brushes.CornflowerBlue, r1);
									g.DrawRectangle(Pens.Blue, r1);
									r1.Height = (int)(height1 * ((dValue1 * 100) - percent) / lines.maxValue);
									r1.Y -= r1.Height;
									g.FillRectangle(Brushes.Pink, r1);
									g.DrawRectangle(Pens.Red, r1);
								}
								else
								{
									r1.Height = (int)(height1 * (dValue1 * 100) / lines.maxValue);
									r1.Y = 36 + (int)height1 - r1.Height - 1;
									g.FillRectangle(Brushes.CornflowerBlue, r1);
									g.DrawRectangle(Pens.Blue, r1);
								}

							}
						}
						else
						{
							Rectangle r1 = new Rectangle(0, 0, 0, 0);
							double dValue1 = visRes.values[j];
							// Material bars use plot height * 8 / top label pixels per unit of
							// value, matching the value*8 labels, and grow up from just above the
							// band.
							double height1 = hHeight - 36 - 32;
							height1 = height1 * 8 / lines.maxValue;
							r1.X = j * unit.width + 2;
							r1.Width = unit.width - 4;
							g.DrawString(System.Math.Round(visRes.values[j] * 8.0).ToString(), fontSub, textBrush, j * unit.width + 5, hHeight - 30);
							r1.Y = hHeight - 32 - (int)(height1 * dValue1) - 1;
							r1.Height = (int)(height1 * dValue1);
							g.FillRectangle(new SolidBrush(Color.CornflowerBlue), r1);
							g.DrawRectangle(new Pen(Color.Blue), r1);
						}
					}
				}
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError(Name, "DrawRightP", ex);
			}
		}

		/// <summary>
		/// Paints the axis pane: the peak-units caption level with the band, one label and tick per
		/// grid line, and a legend box when the pane is at least 210 px wide. It reads lines, so
		/// Generate must have run whenever res is set.
		/// </summary>
		public void DrawLeft(Graphics g)
		{
			try
			{
				int width = (int)g.VisibleClipBounds.Width;
				// paint background color white
				g.Clear(System.Drawing.Color.White);

				if(peakUnits)
				{
					g.DrawString(m_PeakUnits, fontSub, subTextBrush, g.VisibleClipBounds.Width - g.MeasureString(m_PeakUnits, fontSub).Width - 5, g.VisibleClipBounds.Height - 32);
				}
				if(res == null)
				{
					return;
				}

				int i;
				for(i = 0; i < lines.count; i++)
				{
					if(isMaterial)
					{
						g.DrawString(lines.posVal[i, 1].ToString(), fontSub, subTextBrush, g.VisibleClipBounds.Width - 35, lines.posVal[i, 0] - 6);
					}
					else
					{
						g.DrawString(lines.posVal[i, 1].ToString() + "%", fontSub, subTextBrush, g.VisibleClipBounds.Width - 35, lines.posVal[i, 0] - 6);
					}
					g.DrawLine(new Pen(Color.Black), g.VisibleClipBounds.Width - 5, lines.posVal[i, 0], g.VisibleClipBounds.Width, lines.posVal[i, 0]);
				}

				// Days, weeks, months, years
				if(width >= 210)
				{
					// Main text
					textRectangle.X = 20;
					textRectangle.Y = g.VisibleClipBounds.Height/2 - 40;
					textRectangle.Width = 145;
					textRectangle.Height = 14;
					if(!isEmpty)
					{
						// Overallocated work resources get their name in bold red.
						if(res.Overallocated.Bool && !isMaterial)
						{
							g.DrawString(res.Name, fontOver, textBrushOver, textRectangle);
						}
						else
						{
							g.DrawString(res.Name, font, textBrush, textRectangle);
						}
					}
					// Rectangle
					textRectangle.X -= 5;
					textRectangle.Y -= 5;
					textRectangle.Width += 5;
					textRectangle.Height += 65;
					// The frame is now 150x79 with its top-left corner 5 px up and left of the
					// name; the two black strips, offset by 5, sit along its right and bottom
					// edges as a shadow.
					g.DrawRectangle(penRectangle, textRectangle.X, textRectangle.Y, textRectangle.Width, textRectangle.Height);
					g.FillRectangle(new SolidBrush(Color.Black), textRectangle.X + textRectangle.Width, textRectangle.Y + 5, 5, textRectangle.Height);
					g.FillRectangle(new SolidBrush(Color.Black), textRectangle.X + 5, textRectangle.Y + textRectangle.Height, textRectangle.Width, 5);

					// subTexts
					g.DrawString(m_Overallocated, fontSub, subTextBrush, 30, textRectangle.Y + 30);
					g.DrawString(m_Allocated, fontSub, subTextBrush, 30, textRectangle.Y + 55);

					// Analogy
					g.FillRectangle(new SolidBrush(Color.LightPink), 120, textRectangle.Y + 30, 35, 15);
					g.FillRectangle(new SolidBrush(Color.CornflowerBlue), 120, textRectangle.Y + 55, 35, 15);
					g.DrawRectangle(new Pen(Color.Red), 120, textRectangle.Y + 30, 35, 15);
					g.DrawRectangle(new Pen(Color.Blue), 120, textRectangle.Y + 55, 35, 15);

					// Right units
					g.TranslateTransform(175, textRectangle.Y + 78);
					g.RotateTransform(-90);
					g.DrawString(res.MaterialLabel, fontSub, textBrush, 0, 0);
					g.ResetTransform();
				}
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError(Name, "DrawLeft", ex);
			}
		}
		
		/// <summary>
		/// Prints a one-row legend at the bottom of the page area: the name, then each caption
		/// followed by a 120x20 swatch whose border is drawn 1 px inside the fill on left and
		/// right. For example, from startPoint.X = 0 the name starts at 120, the pink swatch at 340
		/// and the blue one at 540.
		/// </summary>
		private void PDrawLegend(Graphics g, Point startPoint, int height)
		{
			Rectangle r = new Rectangle(0, 0, 0, 0);
			r.X = startPoint.X + 120;
			r.Y = startPoint.Y + height - 20;
			r.Width = 120;
			r.Height = 20;
			if(res.Overallocated.Bool && !isMaterial)
			{
				g.DrawString(res.Name, fontOver, textBrushOver, r);
			}
			else
			{
				g.DrawString(res.Name, font, textBrush, r);
			}
			r.Y += 2;
			r.X += r.Width + 20;
			g.DrawString("Overallocated:", fontSub, subTextBrush, r);
			r.X += 80;
			r.Y -= 5;
			g.FillRectangle(new SolidBrush(Color.LightPink), r);
			r.X += 1;
			r.Width -= 2;
			g.DrawRectangle(new Pen(Color.Red), r);
			r.X -= 1;
			r.Width += 2;
			
			r.Y += 5;
			r.X += r.Width + 20;
			g.DrawString("Allocated:", fontSub, subTextBrush, r);
			r.X += 60;
			r.Y -= 5;
			g.FillRectangle(new SolidBrush(Color.CornflowerBlue), r);
			r.X += 1;
			r.Width -= 2;
			g.DrawRectangle(new Pen(Color.Blue), r);
		}

		/// <summary>
		/// Centers the project title above a gray rule 30 px down. If the title equals the file
		/// name without its path and last four characters, the file name with those characters is
		/// shown instead.
		/// </summary>
		private void PDrawName(Graphics g, Point startPoint, int width)
		{
			string name = mFile.ProjectHeader.ProjectTab;
			string nn = mFile.mFileName;
			int j = nn.LastIndexOf('\\');
			if(j >= 0)
			{
				nn = nn.Remove(0, j + 1);
			}
			if((nn.Length >= 4) && (name == nn.Substring(0, nn.Length - 4)))
			{
				name = nn;
			}

			int nameWidth = (int)g.MeasureString(name, font).Width;
			g.DrawString(name, font, new SolidBrush(System.Drawing.Color.Black), startPoint.X + (width - nameWidth)/2, startPoint.Y + 7);
			g.DrawLine(new Pen(Color.Gray), startPoint.X, startPoint.Y + 30, startPoint.X + width, startPoint.Y + 30);
		}
		
		/// <summary>
		/// Prints the grid from pLines, from 95 px right of startPoint to its full width, with each
		/// label left of the grid, 6 px above its line.
		/// </summary>
		private void PDrawLines(Graphics g, Point startPoint, int width)
		{
			for(int i = 0; i < pLines.count; i++)
			{
				if((pLines.posVal[i, 1] == 100) && (res != null) && !isMaterial)
				{
					// The print offsets 30 + 35 - 60 put the lines on the bars' scale (a 100% bar
					// meets the 100% line). Here the doubled line is always at 100, not at the
					// resource's max units.
					g.DrawLine(new Pen(Color.Black), startPoint.X + 95, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] - 60, startPoint.X + width, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] - 60);
					g.DrawLine(new Pen(Color.Black), startPoint.X + 95, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] + 1 - 60, startPoint.X + width, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] + 1 - 60);
				}
				else
				{
					g.DrawLine(new Pen(Color.Black), startPoint.X + 95, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] - 60, startPoint.X + width, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] - 60);
				}
				if(isMaterial)
				{
					g.DrawString(pLines.posVal[i, 1].ToString(), fontSub, subTextBrush, startPoint.X + 40, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] - 60 - 6);
				}
				else
				{
					g.DrawString(pLines.posVal[i, 1].ToString() + "%", fontSub, subTextBrush, startPoint.X + 30, startPoint.Y + 30 + 35 + pLines.posVal[i, 0] - 60- 6);
				}
			}
		}

		/// <summary>
		/// Prints the band of per-column values below the plot: a line at startPoint.Y + height -
		/// 1, then each value in a 16-px cell of the zoomed unit width, closed by a vertical
		/// separator. r.X gains exactly one cell width per pass (+2, then +width-2).
		/// </summary>
		private void PDrawPeakUnits(Graphics g, Point startPoint, int width, int height, int zoom)
		{
			int newUnitWidth = unit.width * zoom / 100;
			// from pageStart.Y we draw 'height' units.
			startPoint.Y += (height - 1);
			Rectangle r = new Rectangle(startPoint.X, startPoint.Y + 1, newUnitWidth, 16);
			g.DrawLine(new Pen(Color.Black), startPoint.X, startPoint.Y, startPoint.X + width, startPoint.Y);
			for(int i = 0; i < pVisRes.count; i++)
			{
				r.X += 2;
				r.Y += 1;
				if(!isMaterial)
				{
					g.DrawString(System.Math.Round(pVisRes.values[i] * 100.0).ToString() + "%", fontSub, textBrush, r);
				}
				else
				{
					g.DrawString(System.Math.Round(pVisRes.values[i] * 8.0).ToString(), fontSub, textBrush, r);
				}
				r.X += r.Width - 2;
				r.Y -= 1;
				g.DrawLine(new Pen(Color.Black), r.X, r.Y, r.X, r.Y + r.Height);
			}
		}
		
		/// <summary>
		/// Prints the bars from pVisRes and pLines, and sets IsPageBlank to false when any bar
		/// taller than 1 px falls inside the page area. Here work bars turn pink above 1.0 (100%),
		/// not at the resource's max units.
		/// </summary>
		private void PDrawBars(Graphics g, Point startPoint, int pHeight, int pWidth, int zoom, out bool IsPageBlank)
		{
			VisRes vr = this.pVisRes;
			Lines l = this.pLines;
			pHeight += 10;
			startPoint.Y += 21;
			int newUnitWidth = this.unit.width * zoom / 100;
			IsPageBlank = true;

			Rectangle pageR = new Rectangle(startPoint.X, startPoint.Y, pWidth, pHeight);
			for(int i = 0; i < vr.count; i++)
			{
				if(!isMaterial)
				{
					if(vr.values[i] > 0)
					{
						Rectangle r = new Rectangle(0, 0, 0, 0);
						double dValue = vr.values[i];
						// Pixels per 1.0 of value. For example, pHeight 290 becomes 300, giving a
						// 248 px plot; with a top of 160% that is 155 px per 1.0. A value of 1.5
						// then gives a pink part 77 px tall from y 35 on top of a blue part 155 px
						// tall from y 112, relative to startPoint.Y after the 21-px shift.
						double height = pHeight - 36 - 16;
						height = height * 100 / l.maxValue;
						r.X = i*(newUnitWidth) + 2 + startPoint.X;
						r.Width = newUnitWidth - 4;
						if(dValue > 1)
						{
							r.Y = pHeight - 32 - (int)(height*dValue) - 1 + startPoint.Y;
							r.Height = (int)(height * (dValue - 1));
							g.FillRectangle(new SolidBrush(System.Drawing.Color.Pink), r);
							g.DrawRectangle(new Pen(System.Drawing.Color.Red), r);
							dValue = 1;
						}
						r.Y = pHeight - 32 - (int)(height*dValue) - 1 + startPoint.Y;
						r.Height = (int)(height * dValue);
						g.FillRectangle(new SolidBrush(System.Drawing.Color.CornflowerBlue), r);
						g.DrawRectangle(new Pen(System.Drawing.Color.Blue), r);
						if((r.Height > 1) && (pageR.IntersectsWith(r)))
						{
							IsPageBlank = false;
						}
					}
				}
				else
				{
					Rectangle r = new Rectangle(0, 0, 0, 0);
					double dValue = vr.values[i];
					double height = pHeight - 36 - 16;
					height = height * 8 / l.maxValue;
					r.X = i*(newUnitWidth) + 2 + startPoint.X;
					r.Width = newUnitWidth - 4;
					r.Y = pHeight - 32 - (int)(height * dValue) - 1 + startPoint.Y;
					r.Height = (int)(height * dValue);
					g.FillRectangle(new SolidBrush(System.Drawing.Color.CornflowerBlue), r);
					g.DrawRectangle(new Pen(System.Drawing.Color.Blue), r);
					if((r.Height > 1) && (pageR.IntersectsWith(r)))
					{
						IsPageBlank = false;
					}
				}
			}
		}

		/// <summary>
		/// Prints one page of the graph for res and returns whether another page follows. The first
		/// call of a run (prevLine -1) sets the print dates, copies visRes.allVal into pVisRes and
		/// builds pLines from the project-wide peak, so visRes must already exist. Each call then
		/// draws one page starting at unit.pDateBottom and moves the print dates one page on.
		/// </summary>
		public bool Print(Graphics g, DateTime startDate, DateTime endDate, Point startPoint, int width, int height, int zoom, out bool IsPageBlank)
		{
			IsPageBlank = true;
			try
			{
				if(res != null)
				{
					unit.pZoom = zoom;
					// 100 px on the left hold the axis labels, and 73 px of the height go to
					// legend, header and band.
					int pWidth = width - 100, pHeight = height - 30 - 27 - 16;
					Point pStartPoint_raw = new Point(0, 0);
					DateTime endDate_raw = endDate;
					// The column count passed is the number of whole zoomed columns that fit on a
					// page.
					endDate = unit.NormalizeEndDate(startDate, endDate, pWidth/(this.unit.width * zoom / 100));

					startPoint.X += 1;
					pStartPoint_raw.X = startPoint.X + 101;
					pStartPoint_raw.Y = startPoint.Y + 1;

					// print preparation
					if(prevLine == -1)
					{
						prevLine = 0;
						this.unit.pDate = new DateTime(startDate.Ticks);
						this.unit.SetPDateBottom(false);
						this.unit.SetPDateTop();

						this.pVisRes = new ResGraph.VisRes();
						this.pVisRes.allVal = (double[,])this.visRes.allVal.Clone();
						this.GenerateLines(pHeight + 26,Peak(startDate, endDate), true);
					}
                    // ss marks a squeezed last page; the end test below compares it with "no".
                    string ss = "no";
					DateTime old_pDateBottom = this.unit.pDateBottom;
					// Trial step: if one more full page would pass the end date, this page is the
					// last and is squeezed to fit. For example, pWidth 700, unit width 30 and 40
					// units left give zoom 70000/1200 = 58, so 17-px columns, 41 of which fit;
					// zoom never drops below 10.
					this.unit.AddPDateBottom(pWidth);
					if(unit.IsOver(endDate))
					{
						int n = Math.Max(1, unit.GetDistanceInUnits(old_pDateBottom, endDate_raw));
						zoom = pWidth * 100 / (unit.width * n);
						zoom = Math.Max(10, zoom);
						ss = "yes " + zoom + " | s=" + 
							startDate + " | e=" + endDate + 
							" | opD=" + old_pDateBottom + 
							" | pD=" + unit.pDateBottom + "\n nr_units=" + n + " unit.width=" + unit.width;
						this.unit.pZoom = zoom;
					}
					// The trial move is undone so this page still starts at the old date.
					this.unit.pDateBottom = old_pDateBottom;
					this.GenerateVisRes(pWidth, pHeight, unit.pDateBottom, true, zoom);
					pVisRes.peak = Peak(startDate, endDate);

					PDrawLegend(g, startPoint, height);
					unit.DrawHeader(g, unit.pDate, pStartPoint_raw, pWidth, pHeight + 15, true, this.peakUnits);
					g.DrawLine(new Pen(Color.Black), pStartPoint_raw.X, pStartPoint_raw.Y, pStartPoint_raw.X, pStartPoint_raw.Y + pHeight + 16);
					g.DrawLine(new Pen(Color.Black), pStartPoint_raw.X, pStartPoint_raw.Y + pHeight + 16, pStartPoint_raw.X + pWidth, pStartPoint_raw.Y + pHeight + 16);
					StringFormat format = new StringFormat(StringFormatFlags.FitBlackBox
								| StringFormatFlags.MeasureTrailingSpaces
								| StringFormatFlags.NoClip);
					format.Trimming = StringTrimming.Word;

					SizeF measure = g.MeasureString(m_PeakUnits, fontSub, 140, format);
					g.DrawString(m_PeakUnits, font, Brushes.Black, new RectangleF(startPoint.X + 2, pStartPoint_raw.Y + pHeight, measure.Width, measure.Height + 30), format);

					PDrawLines(g, startPoint, width);

					PDrawPeakUnits(g, pStartPoint_raw, pWidth, pHeight, zoom);
					PDrawBars(g, pStartPoint_raw, pHeight, pWidth, zoom, out IsPageBlank);

					// Advance the print dates for the next call.
					unit.AddPDateBottom(pWidth);
					unit.SetPDateTop();

					// These white fills blank bar and label overflow past the right margin and
					// under the name band, ending above the top line's label (drawn from Y + 35).
					g.FillRectangle(Brushes.White, startPoint.X + width + 1, startPoint.Y, 100, height);
					g.FillRectangle(Brushes.White, startPoint.X, startPoint.Y + 31, 99, 4);

					// Restoring the print zoom to 100 lets the next page start unsqueezed.
					unit.pZoom = 100;
					// Printing continues while the end date is not reached. A page that needed
					// shrinking holds the last units, so it ends the printing.
					if(!(unit.IsOver(endDate)) && ss == "no")
					{
						return true; // still printing
					}
					return false; // printing for resGraph ended
				}
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError("ResGraph", "Print", ex);
			}
			return false;
		}

		/// <summary>
		/// Scroll range in columns: the project span in bottom units plus 3 spare, minus the
		/// columns that fit on screen; months count as 30 days and years as 365. For example, 90
		/// days in weeks, 40-px columns and a 400-px screen give 12 + 3 - 10 = 5. A wide screen can
		/// make the result negative, and no file or an unknown unit gives 100.
		/// </summary>
		public int GetHSteps(int sWidth)
		{
			if(mFile == null)
			{
				return 100;
			}
			System.TimeSpan ts = mFile.ProjectHeader.FinishDate.Subtract(mFile.ProjectHeader.StartDate);
			switch(unit.bottomUnitsIndex)
			{
				case 3:
					return ts.Days + 3 - sWidth/unit.width;
				case 2:
					return ts.Days/7 + 3 - sWidth/unit.width;
				case 1:
					return ts.Days/30 + 3 - sWidth/unit.width;
				case 0:
					return ts.Days/365 + 3 - sWidth/unit.width;
			}
			return 100;
		}

		/// <summary>
		/// Total width in pixels of the whole span plus 3 spare columns, using the same unit
		/// counting as GetHSteps; for example, 90 days in day units at 30 px give 93*30 = 2790.
		/// </summary>
		public int PrintSize()
		{
			if(mFile == null)
			{
				return 100;
			}
			System.TimeSpan ts = mFile.ProjectHeader.FinishDate.Subtract(mFile.ProjectHeader.StartDate);
			switch(unit.bottomUnitsIndex)
			{
				case 3:
					return (ts.Days + 3) * unit.width;
				case 2:
					return (ts.Days/7 + 3) * unit.width;
				case 1:
					return (ts.Days/30 + 3) * unit.width;
				case 0:
					return (ts.Days/365 + 3) * unit.width;
			}
			return 100;
		}

		/// <summary>
		/// Loads the three captions from the dictionary when ByPass is set or the language is not
		/// "En"; otherwise the English defaults stay. The constructor calls it with false.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if((ByPass) || (!ByPass && (Global.Language != "En")))
			{
				this.m_Overallocated = Global.lang.HPVDictionary["kFRMResGraph_Overalloc"].ToString();
				this.m_Allocated = Global.lang.HPVDictionary["kFRMResGraph_Alloc"].ToString();
				this.m_PeakUnits = Global.lang.HPVDictionary["kFRMResGraph_PeakUnits"].ToString();
			}
		}

		/// <summary>
		/// Releases the screen and print line arrays when they exist.
		/// </summary>
		public void Dispose()
		{
			if(lines != null)
			{
				lines.Dispose();
			}
			if(this.pLines != null)
			{
				this.pLines.Dispose();
			}
		}
	} // end of  'ResGraph'
}
