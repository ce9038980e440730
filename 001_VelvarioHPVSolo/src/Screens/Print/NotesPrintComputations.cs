/*
 * Splits the notes of tasks and resources into printable pages, and draws those pages. The
 * constructor converts each item's RTF notes into plain lines, headed by the item's name. It wraps
 * any line wider than the space after the ID column and fills PageInfoNotes pages until the next
 * line would go past the page height. PrintPage draws one page's lines. Both methods get their
 * font from FontForLineHeight, so a given zoom gives the same size when measuring and when
 * printing.
 */
using System;
using System.Collections;

using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Print
{
	public class NotesPrintComputations
	{
		public const int IDColumnWidth = 40;
		public const int LineHeight = 18;
		public ArrayList PagesInfo = new ArrayList();

		public NotesPrintComputations(ArrayList Notes, Size PageSize, Point Zoom, Graphics g)
		{
			if (Notes != null)
			{
				RichTextBox rtb = new RichTextBox();
				int i = 0, j = 0;
				PageInfoNotes cur = null;
				// Zoom.Y is a percentage: at 150, a line is 18*150/100 = 27 units high.
				int LH = LineHeight * Zoom.Y / 100;
				Font font = FontForLineHeight(g, LH);
				Font fontBold = new Font(font.Name, font.Size, FontStyle.Bold);
				string NotesText, LineText, NotesID;
				Task task;
				Resource resource;
				ArrayList Lines;
				int nbs, nbe, incr, nbParts;

				foreach (object obj in Notes)
				{
					NotesText = "";
					LineText = "";
					NotesID = "";
					if (obj is Task)
					{
						task = (Task)obj;
						NotesText = task.Notes;
						LineText = task.Name;
						NotesID = task.VisibleID.ToString();
					}
					else if (obj is Resource)
					{
						resource = (Resource)obj;
						NotesText = resource.Notes;
						LineText = resource.Name;
						NotesID = resource.ID.ToString();
					}
					rtb.Rtf = NotesText;
					Lines = new ArrayList();
					Lines.Add(LineText);
					Lines.AddRange(rtb.Lines);
					// j is the index of the last heading line. It grows when the name wraps, so
					// every piece of the name stays bold, but only index 0 carries the ID.
					for (i = 0, j = 0; i < Lines.Count; i++)
					{
						LineText = (string)Lines[i];
						SizeF sfLine = g.MeasureString(LineText, font);
						int LineWidth = (int)sfLine.Width; 
						if (LineWidth + IDColumnWidth > PageSize.Width)
						{
							// For a line more than twice the page width, the search counts up from
							// a prefix of 1 until prefix width plus 15 no longer fits. For shorter
							// lines it counts down from length-1 until the prefix fits.
							if (LineWidth / 2 > PageSize.Width)
							{
								nbs = 1;
								nbe = LineText.Length;
								incr = 1;
							}
							else
							{
								nbs = LineText.Length - 1;
								nbe = 1;
								incr = -1;
							}

							for (nbParts = nbs; incr > 0 ? nbParts < nbe : nbParts > nbe; nbParts += incr)
							{
								LineWidth = (int)g.MeasureString(LineText.Substring(0, nbParts), i <= j ? fontBold : font).Width;
								if (incr > 0 && LineWidth + 15 > PageSize.Width - IDColumnWidth || incr < 0 && LineWidth < PageSize.Width - IDColumnWidth)
									break;
							}

							// This backs up so the break follows a space. When the prefix has no
							// space, the whole measured prefix is kept.
							int nbFit = nbParts;
							while (nbParts > 1 && LineText[nbParts - 1] != ' ')
							{
								nbParts--;
							}
							if (nbParts == 1 && LineText[0] != ' ')
								nbParts = nbFit;
							
							// The remainder is inserted as the next line, so it is measured and
							// wrapped again on the next pass.
							Lines[i] = LineText.Substring(0, nbParts);

							Lines.Insert(i + 1, LineText.Substring(nbParts, LineText.Length - nbParts));
							if (i <= j) j++;
						}

						// Pages run on across items. A new page starts at the first line, or when
						// one more line would pass the page height. For example, a height of 540
						// with LH 18 holds 30 lines.
						if (cur == null || (cur.Lines.Count + 1) * LH > PageSize.Height)
						{
							cur = new PageInfoNotes();
							cur.Zoom = Zoom;
							PagesInfo.Add(cur);
						}

						StringLineNote newStringLine = new StringLineNote();
						newStringLine.Text2 = (string)Lines[i];
						if (i <= j)
						{
							if (i == 0)
								newStringLine.Text1 = NotesID;
							newStringLine.Bold = true;
						}
						cur.Lines.Add(newStringLine);

					}
				}
				fontBold.Dispose();
				font.Dispose();

			}
		}

		/// <summary>
		/// Lines step down by LH from the top margin. Page breaks come only from the constructor's
		/// split.
		/// </summary>
		public static void PrintPage(System.Drawing.Printing.PrintPageEventArgs e, ArrayList StringLineNotes, System.Drawing.Point Zoom)
		{
			int LH = LineHeight * Zoom.Y / 100;

			int ypos = e.MarginBounds.Top;

			Font font = FontForLineHeight(e.Graphics, LH);
			Font fontBold = new Font(font.Name, font.Size, FontStyle.Bold);

			foreach (StringLineNote stringLine in StringLineNotes)
			{
				Font currentFont = stringLine.Bold ? fontBold : font;
				if (stringLine.Text1 != "")
					e.Graphics.DrawString(stringLine.Text1, currentFont, Brushes.Black, (float)e.MarginBounds.Left, (float)ypos);
				e.Graphics.DrawString(stringLine.Text2, currentFont, Brushes.Black, (float)(e.MarginBounds.Left + IDColumnWidth), (float)ypos);
				ypos += LH;
			}
		}

		public static Font FontForLineHeight(Graphics g, int Height)
		{
			return FontForLineHeight(g, Height, FontStyle.Regular);
		}

		/// <summary>
		/// Starts at 12 points and shrinks by 0.5 until the height of "MYp" plus 1 fits Height,
		/// stopping at 1 point. Only the last Font created is returned.
		/// </summary>
		public static Font FontForLineHeight(Graphics g, int Height, FontStyle fs)
		{
			Font font = null;
			float pointSize = 12;

			while (g.MeasureString("MYp", (font = new Font("Arial", pointSize, fs))).Height + 1 > Height && pointSize > 1)
			{
				pointSize -= 0.5f;
			}
			return font;
		}
	}

	public class PageInfoNotes : PageInfoBase, IDisposable
	{
		public ArrayList Lines = new ArrayList();
		public static Font Font = new Font("Arial", 8);

		public PageInfoNotes() 
		{
		}

		public void Dispose()
		{
			Lines.Clear();
		}
	}

	public class StringLineNote
	{
		/// <summary>
		/// Text1 is the ID column and is empty except on an item's first line. Text2 is the line
		/// text.
		/// </summary>
		public string Text1 = "", Text2 = "";
		public bool Bold;
	}
}
