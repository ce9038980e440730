// Replacement, written for this project, of part of the plan library Velvario.HPV7: drawings, link types, box styles, indicators.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Velvario.HPV7.Mpp
{
	/// <summary>Types of task links, numbered as Microsoft Project numbers them.</summary>
	public enum RelationEnum
	{
		FinishToFinish = 0,
		FinishToStart = 1,
		StartToFinish = 2,
		StartToStart = 3
	}

	/// <summary>Which end of its task's bar a drawing is attached to (Drawing.AttachmentPoint).</summary>
	public enum AttachmentPoint
	{
		Start = 0,
		Finish = 1
	}

	/// <summary>
	/// A drawing of a Gantt chart (ViewData.Drawings): a line, arrow, rectangle, oval or text box,
	/// attached to a date and height of the chart or to the start or finish of a task's bar.
	/// </summary>
	public class Drawing
	{
		public enum Shapes
		{
			Line,
			Arrow,
			Rectangle,
			Oval,
			TextBox
		}

		public Shapes Shape;
		/// <summary>0: drawn behind the bars, 1: in front of them.</summary>
		public int ZOrder = 1;
		public bool AttachedToTimescale = true;
		/// <summary>Position when attached to the timescale: its date and its height from the top of the first row.</summary>
		public DateTime Pos_Date_Tml;
		public int Pos_V_Tml;
		/// <summary>Position when attached to a task: the task's ID, the bar end (AttachmentPoint) and the offset from it.</summary>
		public int Pos_ID_Task;
		public int AttachmentPoint;
		public int Pos_H_Task;
		public int Pos_V_Task;
		/// <summary>Size in pixels at 100% (for a line or arrow: from its first point to its second).</summary>
		public int Width;
		public int Height;
		/// <summary>Colour numbers (DrawShape.ScreenGantt.GetColor); FillColor below 0 leaves the shape unfilled.</summary>
		public int LineColor;
		public int FillColor = -1;
		public string Text = "";

		public Drawing(Shapes shape, int width, int height)
		{
			Shape = shape;
			Width = width;
			Height = height;
		}

		/// <summary>Draws the drawing with its first corner at p, scaled by the zoom (percent, X and Y).</summary>
		public void Draw(Graphics g, Point p, Point zoom)
		{
			int zx = zoom.X <= 0 ? 100 : zoom.X, zy = zoom.Y <= 0 ? 100 : zoom.Y;
			Rectangle r = new Rectangle(p.X, p.Y, Width * zx / 100, Height * zy / 100);
			using (Pen pen = new Pen(DrawShape.ScreenGantt.GetColor(LineColor)))
			{
				switch (Shape)
				{
					case Shapes.Line:
						g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
						break;
					case Shapes.Arrow:
						pen.CustomEndCap = new AdjustableArrowCap(4, 4);
						g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
						break;
					case Shapes.Oval:
						if (FillColor >= 0)
							using (Brush b = new SolidBrush(DrawShape.ScreenGantt.GetColor(FillColor))) g.FillEllipse(b, r);
						g.DrawEllipse(pen, r);
						break;
					default:
						if (FillColor >= 0)
							using (Brush b = new SolidBrush(DrawShape.ScreenGantt.GetColor(FillColor))) g.FillRectangle(b, r);
						g.DrawRectangle(pen, r);
						if (Shape == Shapes.TextBox && Text != null && Text.Length > 0)
							using (Font f = new Font("Arial", 8f * zy / 100))
								g.DrawString(Text, f, Brushes.Black, r);
						break;
				}
			}
		}
	}

	/// <summary>The look of a box of the network diagram: border and background colour numbers (255: the default).</summary>
	public class BoxStyleNetworkDiagram
	{
		public int Color;
		public int BackgroundColor;

		public BoxStyleNetworkDiagram(int color, int backgroundColor)
		{
			Color = color;
			BackgroundColor = backgroundColor;
		}
	}

	/// <summary>
	/// The graphical indicators of a custom field: rules tried in order, each comparing the field's
	/// value with a value and giving the number of an image of Images; a column shows the first
	/// image whose rule holds (image 0, blank, when none does).
	/// </summary>
	public class GraphicalIndicators
	{
		public enum Test
		{
			Equals,
			NotEquals,
			Greater,
			GreaterOrEqual,
			Less,
			LessOrEqual,
			Contains
		}

		private class Rule
		{
			public Test Test;
			public string Value;
			public int Image;
		}

		private static ImageList mImages;
		private int mField;
		private ArrayList mRules = new ArrayList();
		/// <summary>True when the column shows the field's value as a tooltip beside the image.</summary>
		public bool ShowValues;

		public GraphicalIndicators(int field)
		{
			mField = field;
		}

		public void AddRule(Test test, string value, int image)
		{
			Rule r = new Rule();
			r.Test = test;
			r.Value = value;
			r.Image = image;
			mRules.Add(r);
		}

		/// <summary>
		/// The indicator images: 0 blank, 1-4 circles (green, yellow, red, gray), 5-8 flags (green,
		/// yellow, red, blue), 9 check mark, 10 cross, 11 up arrow, 12 down arrow.
		/// </summary>
		public static ImageList Images
		{
			get
			{
				if (mImages == null)
				{
					mImages = new ImageList();
					mImages.ImageSize = new Size(16, 16);
					for (int i = 0; i <= 12; i++)
						mImages.Images.Add(MakeImage(i));
				}
				return mImages;
			}
		}

		private static Bitmap MakeImage(int n)
		{
			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(System.Drawing.Color.Transparent);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				Color[] circles = { System.Drawing.Color.Green, System.Drawing.Color.Gold, System.Drawing.Color.Red, System.Drawing.Color.Gray };
				Color[] flags = { System.Drawing.Color.Green, System.Drawing.Color.Gold, System.Drawing.Color.Red, System.Drawing.Color.Blue };
				if (n >= 1 && n <= 4)
				{
					using (Brush b = new SolidBrush(circles[n - 1])) g.FillEllipse(b, 2, 2, 11, 11);
				}
				else if (n >= 5 && n <= 8)
				{
					g.DrawLine(Pens.Black, 4, 2, 4, 14);
					using (Brush b = new SolidBrush(flags[n - 5])) g.FillRectangle(b, 5, 2, 8, 6);
				}
				else if (n == 9)
				{
					using (Pen p = new Pen(System.Drawing.Color.Green, 2)) g.DrawLines(p, new Point[] { new Point(3, 8), new Point(6, 12), new Point(13, 3) });
				}
				else if (n == 10)
				{
					using (Pen p = new Pen(System.Drawing.Color.Red, 2)) { g.DrawLine(p, 3, 3, 12, 12); g.DrawLine(p, 3, 12, 12, 3); }
				}
				else if (n == 11 || n == 12)
				{
					Point[] up = { new Point(8, 2), new Point(13, 8), new Point(10, 8), new Point(10, 14), new Point(6, 14), new Point(6, 8), new Point(3, 8) };
					if (n == 12)
						for (int i = 0; i < up.Length; i++) up[i].Y = 16 - up[i].Y;
					using (Brush b = new SolidBrush(n == 11 ? System.Drawing.Color.Green : System.Drawing.Color.Red)) g.FillPolygon(b, up);
				}
			}
			return bmp;
		}

		public int GetImageID(Task task)
		{
			return Match(task.GetTaskFieldValue(mField));
		}

		public int GetImageID(Resource resource)
		{
			return Match(resource.GetResourceFieldValue(mField));
		}

		/// <summary>
		/// The image of the first rule the field's value passes. The rule's value is read as the
		/// field's kind (number, date, yes/no) and compared as such; text is compared as text. An
		/// empty field passes no rule.
		/// </summary>
		private int Match(object value)
		{
			if (value == null)
				return 0;
			foreach (Rule r in mRules)
			{
				int cmp;
				if (!Compare(value, r.Value, out cmp))
					continue;
				bool pass;
				switch (r.Test)
				{
					case Test.Equals: pass = cmp == 0; break;
					case Test.NotEquals: pass = cmp != 0; break;
					case Test.Greater: pass = cmp > 0; break;
					case Test.GreaterOrEqual: pass = cmp >= 0; break;
					case Test.Less: pass = cmp < 0; break;
					case Test.LessOrEqual: pass = cmp <= 0; break;
					default: pass = value.ToString().IndexOf(r.Value, StringComparison.CurrentCultureIgnoreCase) >= 0; break;
				}
				if (pass)
					return r.Image;
			}
			return 0;
		}

		/// <summary>Compares a field value with a rule's value; false when the rule's value does not read as the field's kind.</summary>
		private static bool Compare(object value, string test, out int cmp)
		{
			cmp = 0;
			if (value is DateTime)
			{
				DateTime d;
				if (!DateTime.TryParse(test, out d))
					return false;
				cmp = ((DateTime)value).CompareTo(d);
				return true;
			}
			if (value is bool)
			{
				bool b;
				if (!bool.TryParse(test, out b))
					b = test == "1" || string.Compare(test, "Yes", StringComparison.OrdinalIgnoreCase) == 0;
				cmp = ((bool)value).CompareTo(b);
				return true;
			}
			if (value is double || value is int || value is decimal || value is float || value is long)
			{
				double n;
				if (!double.TryParse(test.Trim().TrimEnd('%').TrimStart('$'), out n))
					return false;
				cmp = Convert.ToDouble(value).CompareTo(n);
				return true;
			}
			cmp = string.Compare(value.ToString(), test, StringComparison.CurrentCultureIgnoreCase);
			return true;
		}
	}
}
