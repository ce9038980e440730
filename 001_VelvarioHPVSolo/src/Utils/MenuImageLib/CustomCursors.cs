using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Utils.MenuImageLib
{
	/// <summary>
	/// The grid's mouse cursors, drawn here: a thick cross over cells, a down arrow over column
	/// headers, a right arrow over row headers, a four-way arrow to move a column and a double
	/// arrow to resize one. Each is made once, on first use.
	/// </summary>
	public class CustomCursors
	{
		private const int Size = 32;

		private static Cursor mCross;
		private static Cursor mDownArrow;
		private static Cursor mRightArrow;
		private static Cursor mMove;
		private static Cursor mVResize;

		private CustomCursors()
		{
		}

		public static Cursor CursorCross
		{
			get
			{
				if (mCross == null)
					mCross = Make(new Point[][] { new Point[] {
						new Point(13, 5), new Point(19, 5), new Point(19, 13), new Point(27, 13), new Point(27, 19), new Point(19, 19),
						new Point(19, 27), new Point(13, 27), new Point(13, 19), new Point(5, 19), new Point(5, 13), new Point(13, 13) } },
						Brushes.White, new Point(16, 16));
				return mCross;
			}
		}

		public static Cursor CursorDownArrow
		{
			get
			{
				if (mDownArrow == null)
					mDownArrow = Make(new Point[][] { new Point[] {
						new Point(14, 4), new Point(18, 4), new Point(18, 18), new Point(23, 18), new Point(16, 27), new Point(9, 18), new Point(14, 18) } },
						Brushes.Black, new Point(16, 27));
				return mDownArrow;
			}
		}

		public static Cursor CursorRightArrow
		{
			get
			{
				if (mRightArrow == null)
					mRightArrow = Make(new Point[][] { new Point[] {
						new Point(4, 14), new Point(18, 14), new Point(18, 9), new Point(27, 16), new Point(18, 23), new Point(18, 18), new Point(4, 18) } },
						Brushes.Black, new Point(27, 16));
				return mRightArrow;
			}
		}

		public static Cursor CursorMove
		{
			get
			{
				if (mMove == null)
					mMove = Make(new Point[][] { new Point[] {
						new Point(16, 3), new Point(21, 8), new Point(18, 8), new Point(18, 14), new Point(24, 14), new Point(24, 11), new Point(29, 16),
						new Point(24, 21), new Point(24, 18), new Point(18, 18), new Point(18, 24), new Point(21, 24), new Point(16, 29), new Point(11, 24),
						new Point(14, 24), new Point(14, 18), new Point(8, 18), new Point(8, 21), new Point(3, 16), new Point(8, 11), new Point(8, 14),
						new Point(14, 14), new Point(14, 8), new Point(11, 8) } },
						Brushes.Black, new Point(16, 16));
				return mMove;
			}
		}

		public static Cursor CursorVResize
		{
			get
			{
				if (mVResize == null)
					mVResize = Make(new Point[][] {
						new Point[] { new Point(15, 6), new Point(17, 6), new Point(17, 26), new Point(15, 26) },
						new Point[] { new Point(4, 16), new Point(9, 11), new Point(9, 15), new Point(13, 15), new Point(13, 17), new Point(9, 17), new Point(9, 21) },
						new Point[] { new Point(28, 16), new Point(23, 11), new Point(23, 15), new Point(19, 15), new Point(19, 17), new Point(23, 17), new Point(23, 21) } },
						Brushes.Black, new Point(16, 16));
				return mVResize;
			}
		}

		/// <summary>
		/// Fills the shapes with the brush, outlined in the other colour, and turns the picture
		/// into a cursor: a 32 x 32 two-colour .cur image with a transparency mask, read back by
		/// the Cursor(Stream) constructor.
		/// </summary>
		private static Cursor Make(Point[][] shapes, Brush fill, Point hotSpot)
		{
			Bitmap bitmap = new Bitmap(Size, Size);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Transparent);
				g.SmoothingMode = SmoothingMode.None;
				Pen outline = fill == Brushes.White ? Pens.Black : Pens.White;
				foreach (Point[] shape in shapes)
				{
					g.FillPolygon(fill, shape);
					g.DrawPolygon(outline, shape);
				}
			}

			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			int rowBytes = Size / 8;
			// Header: reserved, type 2 (cursor), one image.
			writer.Write((short)0);
			writer.Write((short)2);
			writer.Write((short)1);
			// Directory entry: size, two colours, hot spot, length and offset of the image.
			writer.Write((byte)Size);
			writer.Write((byte)Size);
			writer.Write((byte)2);
			writer.Write((byte)0);
			writer.Write((short)hotSpot.X);
			writer.Write((short)hotSpot.Y);
			writer.Write(40 + 8 + 2 * Size * rowBytes);
			writer.Write(6 + 16);
			// Bitmap header: the height counts the colour rows and the mask rows.
			writer.Write(40);
			writer.Write(Size);
			writer.Write(2 * Size);
			writer.Write((short)1);
			writer.Write((short)1);
			writer.Write(0);
			writer.Write(2 * Size * rowBytes);
			writer.Write(0);
			writer.Write(0);
			writer.Write(2);
			writer.Write(0);
			// Palette: black, white.
			writer.Write(0x00000000);
			writer.Write(0x00FFFFFF);
			// Colour rows, bottom row first: a set bit is white.
			for (int y = Size - 1; y >= 0; y--)
				WriteRow(writer, bitmap, y, false);
			// Mask rows: a set bit is transparent.
			for (int y = Size - 1; y >= 0; y--)
				WriteRow(writer, bitmap, y, true);
			writer.Flush();
			bitmap.Dispose();

			stream.Position = 0;
			return new Cursor(stream);
		}

		private static void WriteRow(BinaryWriter writer, Bitmap bitmap, int y, bool mask)
		{
			for (int xByte = 0; xByte < Size / 8; xByte++)
			{
				int bits = 0;
				for (int bit = 0; bit < 8; bit++)
				{
					Color c = bitmap.GetPixel(xByte * 8 + bit, y);
					bool set = mask ? c.A == 0 : (c.A != 0 && c.R > 127);
					if (set)
						bits |= 0x80 >> bit;
				}
				writer.Write((byte)bits);
			}
		}
	}
}
