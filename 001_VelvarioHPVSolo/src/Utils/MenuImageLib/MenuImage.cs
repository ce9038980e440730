/*
 * Turns chosen context menu items into owner-drawn items, drawn in one style. SetMenuImage records
 * each item's image index and hooks the item's MeasureItem and DrawItem events to this component.
 * Windows Forms then asks item_MeasureItem for the item's size and calls item_DrawItem to paint
 * it. The painting fills the background and the image column, then draws either a separator line
 * or the highlight, the image or check glyph, the text and the right-aligned shortcut. The image
 * comes from GetImage, which reads the stored index.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Utils.MenuImageLib
{
	/// <summary>
	/// Draws context menu items in the program's style: an image column at the left holding the
	/// item's image from ImageList (or its check mark), the text with its shortcut, and a thin
	/// line for separators.
	/// </summary>
	public class MenuImage : Component
	{
		private const int ImageColumn = 24;
		private const int ItemHeight = 22;
		private const int SeparatorHeight = 5;

		/// <summary>
		/// Keys are the menu items and values are image index strings or null. A key being present
		/// means the item's handlers are already attached.
		/// </summary>
		private readonly Hashtable mImageIndexes = new Hashtable();
		private readonly Font mFont = SystemInformation.MenuFont;

		/// <summary>
		/// The images named by the index strings given to SetMenuImage.
		/// </summary>
		public ImageList ImageList;

		public MenuImage(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// Makes the item owner-drawn. imageIndex is the index, as text, of its image in ImageList;
		/// null gives an item without an image.
		/// </summary>
		public void SetMenuImage(MenuItem item, string imageIndex)
		{
			// Handlers are attached only the first time an item is seen. A later call only
			// replaces the index, so the item is not measured and drawn twice.
			if (!mImageIndexes.ContainsKey(item))
			{
				item.OwnerDraw = true;
				item.MeasureItem += new MeasureItemEventHandler(item_MeasureItem);
				item.DrawItem += new DrawItemEventHandler(item_DrawItem);
			}
			// A null index is still stored under the key, so the guard above holds for items
			// without an image.
			mImageIndexes[item] = imageIndex;
		}

		private static bool IsSeparator(MenuItem item)
		{
			return item.Text == "-";
		}

		private static string ShortcutText(MenuItem item)
		{
			// The empty string means no shortcut column, and both measuring and drawing test for
			// it.
			if (item.Shortcut == Shortcut.None || !item.ShowShortcut)
				return "";
			return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut);
		}

		private void item_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if (IsSeparator(item))
			{
				e.ItemHeight = SeparatorHeight;
				e.ItemWidth = ImageColumn;
				return;
			}
			string shortcut = ShortcutText(item);
			int textWidth = TextRenderer.MeasureText(item.Text.Replace("&", ""), mFont).Width;
			// When a shortcut is shown, a 16 px gap separates it from the text.
			int shortcutWidth = shortcut == "" ? 0 : TextRenderer.MeasureText(shortcut, mFont).Width + 16;
			e.ItemHeight = ItemHeight;
			// The width adds the image column, an 8 px text indent, the text, the shortcut and a
			// 16 px right margin. For example, text 60 wide with a 40 px shortcut gives
			// 24+8+60+56+16 = 164.
			e.ItemWidth = ImageColumn + 8 + textWidth + shortcutWidth + 16;
		}

		private void item_DrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			Graphics g = e.Graphics;
			Rectangle r = e.Bounds;
			// Disabled items are never highlighted.
			bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected && item.Enabled;

			Color control = XPTheme.SystemColors_Control;
			using (Brush back = new SolidBrush(SystemColors.Menu))
				g.FillRectangle(back, r);
			using (Brush column = new SolidBrush(control))
				g.FillRectangle(column, r.Left, r.Top, ImageColumn, r.Height);

			if (IsSeparator(item))
			{
				using (Pen line = new Pen(XPTheme.SystemColors_ControlDark))
					g.DrawLine(line, r.Left + ImageColumn + 4, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
				return;
			}

			if (selected)
			{
				// The width and height are reduced by 3, not 2, because DrawRectangle covers one
				// pixel more than its size, so the border ends 2 px inside the item.
				Rectangle hover = new Rectangle(r.Left + 1, r.Top + 1, r.Width - 3, r.Height - 3);
				using (Brush brush = new SolidBrush(XPTheme.SystemColors_OverItemToolbar))
					g.FillRectangle(brush, hover);
				using (Pen pen = new Pen(SystemColors.Highlight))
					g.DrawRectangle(pen, hover);
			}

			Image image = GetImage(item);
			// This centres a 16 px image; in a 22 px item it sits 3 px from the top.
			int imageTop = r.Top + (r.Height - 16) / 2;
			if (image != null)
			{
				if (item.Enabled)
					g.DrawImage(image, r.Left + 4, imageTop, 16, 16);
				else
					ControlPaint.DrawImageDisabled(g, image, r.Left + 4, imageTop, SystemColors.Menu);
			}
			else if (item.Checked)
			{
				Rectangle box = new Rectangle(r.Left + 4, imageTop, 16, 16);
				ControlPaint.DrawMenuGlyph(g, box, item.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark);
			}

			Color textColor = item.Enabled ? SystemColors.MenuText : SystemColors.GrayText;
			// The text starts at the same 24+8 offset that measuring assumed. The shortcut is
			// drawn right-aligned in this same rectangle.
			Rectangle text = new Rectangle(r.Left + ImageColumn + 8, r.Top, r.Width - ImageColumn - 16, r.Height);
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
			// When accelerators are hidden, HidePrefix drops the underline while still not drawing
			// the ampersand.
			if ((e.State & DrawItemState.NoAccelerator) == DrawItemState.NoAccelerator)
				flags |= TextFormatFlags.HidePrefix;
			TextRenderer.DrawText(g, item.Text, mFont, text, textColor, flags);
			string shortcut = ShortcutText(item);
			if (shortcut != "")
				TextRenderer.DrawText(g, shortcut, mFont, text, textColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.Right);
		}

		private Image GetImage(MenuItem item)
		{
			string index = (string)mImageIndexes[item];
			if (index == null)
				return null;
			return ImageList.Images[int.Parse(index)];
		}
	}
}
