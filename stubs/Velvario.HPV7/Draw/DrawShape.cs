// Replacement, written for this project, of part of the plan library Velvario.HPV7: colours, pens, brushes and shapes of the charts.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velvario.HPV7.Mpp
{
	public static class DrawShape
	{
		public static class ScreenGantt
		{
			/// <summary>The 16 project colours by number; any other number is the automatic colour (black).</summary>
			private static readonly Color[] Colors = new Color[]
			{
				Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Aqua, Color.Blue, Color.Fuchsia, Color.White,
				Color.Maroon, Color.Green, Color.Olive, Color.Navy, Color.Purple, Color.Teal, Color.Gray, Color.Silver
			};

			public static Color GetColor(int color)
			{
				if (color >= 0 && color < Colors.Length)
					return Colors[color];
				return Color.Black;
			}

			/// <summary>
			/// A pen for a gridline or line: colour number, type 0 none (transparent), 1 solid,
			/// 2 dotted, 3 dashed, 4 long dashes.
			/// </summary>
			public static Pen GetPen(int color, int type)
			{
				if (type <= 0)
					return new Pen(Color.Transparent);
				Pen p = new Pen(GetColor(color));
				switch (type)
				{
					case 2:
						p.DashPattern = new float[] { 1, 2 };
						break;
					case 3:
						p.DashPattern = new float[] { 3, 3 };
						break;
					case 4:
						p.DashPattern = new float[] { 8, 4 };
						break;
				}
				return p;
			}

			/// <summary>
			/// A brush for a pattern: 0 the background only, 1 solid foreground, then 75%, 50% and 25%
			/// dots, diagonal lines up and down, diagonal cross, horizontal and vertical lines, grid.
			/// The colours are set to the ones the brush paints with.
			/// </summary>
			public static HatchBrush GetHatchBrush(int pattern, ref Color foreground, ref Color background)
			{
				switch (pattern)
				{
					case 0:
						foreground = background;
						return new HatchBrush(HatchStyle.Percent50, background, background);
					case 2:
						return new HatchBrush(HatchStyle.Percent75, foreground, background);
					case 3:
						return new HatchBrush(HatchStyle.Percent50, foreground, background);
					case 4:
						return new HatchBrush(HatchStyle.Percent25, foreground, background);
					case 5:
						return new HatchBrush(HatchStyle.ForwardDiagonal, foreground, background);
					case 6:
						return new HatchBrush(HatchStyle.BackwardDiagonal, foreground, background);
					case 7:
						return new HatchBrush(HatchStyle.DiagonalCross, foreground, background);
					case 8:
						return new HatchBrush(HatchStyle.Horizontal, foreground, background);
					case 9:
						return new HatchBrush(HatchStyle.Vertical, foreground, background);
					case 10:
						return new HatchBrush(HatchStyle.Cross, foreground, background);
					default:
						background = foreground;
						return new HatchBrush(HatchStyle.Percent50, foreground, foreground);
				}
			}

			/// <summary>
			/// Draws start/end shape number 'shape' (0 none) centred on x, from y down to y + height, in
			/// colour number 'color'; type 0 fills it, any other type draws its outline only.
			/// Shapes: 1 diamond, 2 circle, 3 square, 4 triangle up, 5 triangle down (summary ends),
			/// 6 triangle right, 7 triangle left, 8 arrow up, 9 arrow down, 10 bar, 11 star, 12 house
			/// up, 13 house down, 14 half diamond up, 15 half diamond down, 16 caret up, 17 caret down,
			/// 18 circled diamond, 19 cross, 20 thin bar.
			/// </summary>
			public static void PStartEnd(Graphics g, int shape, int color, int type, int x, int y, int height)
			{
				if (shape <= 0)
					return;
				Point[] pts = ShapePoints(shape, x, y, height);
				Color c = GetColor(color);
				SmoothingMode old = g.SmoothingMode;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				using (Brush b = new SolidBrush(c))
				using (Pen p = new Pen(c))
				{
					if (shape == 2 || shape == 18)
					{
						Rectangle r = new Rectangle(x - height / 2, y, height, height);
						if (type == 0 && shape == 2) g.FillEllipse(b, r); else g.DrawEllipse(p, r);
					}
					if (shape == 19)
					{
						g.DrawLine(p, x - height / 2, y, x + height / 2, y + height);
						g.DrawLine(p, x - height / 2, y + height, x + height / 2, y);
					}
					else if (pts != null)
					{
						if (type == 0) g.FillPolygon(b, pts); else g.DrawPolygon(p, pts);
					}
				}
				g.SmoothingMode = old;
			}

			/// <summary>The outline of a shape centred on x between y and y + h (null: drawn otherwise).</summary>
			private static Point[] ShapePoints(int shape, int x, int y, int h)
			{
				int w = h / 2, q = h / 4, b = y + h, m = y + h / 2;
				switch (shape)
				{
					case 1: case 18: return new Point[] { new Point(x, y), new Point(x + w, m), new Point(x, b), new Point(x - w, m) };
					case 3: return new Point[] { new Point(x - w, y), new Point(x + w, y), new Point(x + w, b), new Point(x - w, b) };
					case 4: return new Point[] { new Point(x, y), new Point(x + w, b), new Point(x - w, b) };
					case 5: return new Point[] { new Point(x - w, y), new Point(x + w, y), new Point(x, b) };
					case 6: return new Point[] { new Point(x - w, y), new Point(x + w, m), new Point(x - w, b) };
					case 7: return new Point[] { new Point(x + w, y), new Point(x - w, m), new Point(x + w, b) };
					case 8: return new Point[] { new Point(x, y), new Point(x + w, m), new Point(x + q, m), new Point(x + q, b), new Point(x - q, b), new Point(x - q, m), new Point(x - w, m) };
					case 9: return new Point[] { new Point(x - q, y), new Point(x + q, y), new Point(x + q, m), new Point(x + w, m), new Point(x, b), new Point(x - w, m), new Point(x - q, m) };
					case 10: return new Point[] { new Point(x - 1, y), new Point(x + 1, y), new Point(x + 1, b), new Point(x - 1, b) };
					case 11:
					{
						Point[] star = new Point[10];
						for (int i = 0; i < 10; i++)
						{
							double a = Math.PI * i / 5 - Math.PI / 2, r = i % 2 == 0 ? w : w / 2.5;
							star[i] = new Point(x + (int)Math.Round(r * Math.Cos(a)), m + (int)Math.Round(r * Math.Sin(a)));
						}
						return star;
					}
					case 12: return new Point[] { new Point(x, y), new Point(x + w, m), new Point(x + w, b), new Point(x - w, b), new Point(x - w, m) };
					case 13: return new Point[] { new Point(x - w, y), new Point(x + w, y), new Point(x + w, m), new Point(x, b), new Point(x - w, m) };
					case 14: return new Point[] { new Point(x, y), new Point(x + w, m), new Point(x - w, m) };
					case 15: return new Point[] { new Point(x - w, m), new Point(x + w, m), new Point(x, b) };
					case 16: return new Point[] { new Point(x, y), new Point(x + w, b), new Point(x, b - q), new Point(x - w, b) };
					case 17: return new Point[] { new Point(x - w, y), new Point(x, y + q), new Point(x + w, y), new Point(x, b) };
					case 20: return new Point[] { new Point(x - w, m - 1), new Point(x + w, m - 1), new Point(x + w, m + 1), new Point(x - w, m + 1) };
				}
				return null;
			}
		}
	}

	public static class MPPColors
	{
		/// <summary>A colour that stands out against the given one (for highlighted boxes): its complement, or gray for mid tones.</summary>
		public static Color ContrastingColor(Color c)
		{
			Color inverse = Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B);
			int diff = Math.Abs(c.R - inverse.R) + Math.Abs(c.G - inverse.G) + Math.Abs(c.B - inverse.B);
			if (diff < 128)
				return c.GetBrightness() > 0.5f ? Color.Black : Color.White;
			return inverse;
		}
	}
}
