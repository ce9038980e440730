// XP THEMES and VISTA
// http://www.windowsforms.net/Forums.aspx?tabid=21&forumid=64&threadid=99185

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using Microsoft.Win32;

namespace Velvario.HPV_Solo.Utils
{
	/// <summary>
	/// Allows the users to determine the current XP theme.
	/// </summary>
	public class XPTheme
	{
		/// <summary>
		/// Binds to the UxTheme library through P/Invoke; the native BOOL result is marshalled to a
		/// C# bool.
		/// </summary>
		[DllImport("UxTheme")]
		private static extern bool IsThemeActive();
		[DllImport("UxTheme")]
		private static extern bool IsAppThemed();
        /// <summary>
        /// Values CurrentTheme can return. WindowsClassic (0) is also the fallback whenever the
        /// registry does not name one of the three recognised XP colour schemes.
        /// </summary>
        public enum Theme
        {
            WindowsClassic = 0,
            XPBlue = 1,
            XPGreen = 2,
            XPSilver = 3
        };

		/// <summary>
		/// Every member is static, so the private constructor keeps other code from creating
		/// instances.
		/// </summary>
		private XPTheme()
		{
		}

		/// <summary>
		/// Returns the current Windows XP Theme
		/// </summary>
		/// <returns>Theme as enum</returns>
		public static XPTheme.Theme CurrentTheme()
		{
			// Reads the current user's theme manager settings. OpenSubKey opens the key read-only
			// and returns null when it does not exist, which leads straight to WindowsClassic.
			RegistryKey RegKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\ThemeManager");

			if ( RegKey != null ) 
			{
				object obj = RegKey.GetValue("ThemeActive");
				if (obj != null)
                {
                    // Only a ThemeActive value whose text is exactly "1" counts as an active
                    // theme. Any other value, or a missing one, falls through to WindowsClassic.
                    if (obj.ToString() == "1")
                    {
                        obj = RegKey.GetValue("ColorName");
                        if (obj != null)
                        {
                            string temp = (string)obj.ToString();
                            // The comparisons ignore case, so "normalcolor" also maps to XPBlue. A
                            // ColorName matching none of the three names falls through to
                            // WindowsClassic.
                            if (String.Compare(temp, "NormalColor", true) == 0)
                            {
                                return Theme.XPBlue;
                            }
                            else if (String.Compare(temp, "HomeStead", true) == 0)
                            {
                                return Theme.XPGreen;
                            }
                            else if (String.Compare(temp, "Metallic", true) == 0)
                            {
                                return Theme.XPSilver;
                            }
                        }
                    }
                }
			}
            return Theme.WindowsClassic;
		}

        /// <summary>
        /// Like the other colour properties below, this calls CurrentTheme on every get, so it
        /// reads the registry each time. Its result then depends only on which of the four themes
        /// is reported.
        /// </summary>
        public static Color SystemColors_Control
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                Color tempColor = SystemColors.Control;
                switch (theme)
                {
                    case Theme.XPBlue:
                        tempColor = Color.FromArgb(158, 190, 245);
                        break;
                    case Theme.XPGreen:
                        tempColor = Color.FromArgb(183, 198, 145);
                        break;
                    case Theme.XPSilver:
                        tempColor = SystemColors.Highlight;
                        break;
                    default:
                        // For the classic theme, Control is moved 30% of the way toward white. For
                        // example, a channel of 212 becomes 212 + 43 * 0.3 = 224.9, which is
                        // truncated to 224.
                        tempColor = XPTheme.LighterColor(SystemColors.Control, .3F);  	
                        break;
                }
                return tempColor;
            }
        }
        public static Color SystemColors_ControlDark
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                // Every branch of the switch overwrites this initial value. The default branch
                // keeps AppWorkspace for the classic theme.
                Color tempColor = SystemColors.AppWorkspace;
                switch (theme)
                {
                    case Theme.XPBlue:
                        tempColor = Color.FromArgb(74, 122, 201);
                        break;
                    case Theme.XPGreen:
                        tempColor = Color.FromArgb(116, 134, 94);
                        break;
                    case Theme.XPSilver:
                        tempColor = Color.FromArgb(122, 121, 153);
                        break;
                    default:
                        tempColor = SystemColors.AppWorkspace;
                        break;
                }
                return tempColor;
            }
        }
        public static Color SystemColors_SelectedItemViewBar
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                Color tempColor = SystemColors.Highlight;
                switch (theme)
                {
                    // All three XP themes share one fixed colour here. Only the classic theme
                    // derives its colour from the system Highlight.
                    case Theme.XPBlue:
                        tempColor = Color.FromArgb(255, 239, 198);
                        break;
                    case Theme.XPGreen:
                        tempColor = Color.FromArgb(255, 239, 198);
                        break;
                    case Theme.XPSilver:
                        tempColor = Color.FromArgb(255, 239, 198);
                        break;
                    default:
                        Color col = SystemColors.Highlight;
                        // For the classic theme, Highlight is lightened by 70%, so each channel
                        // keeps only 30% of its distance from 255.
                        tempColor = XPTheme.LighterColor(col, .7F);
                        break;
                }
                return tempColor;
            }
        }
        public static Color SystemColors_OverItemViewBar
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                Color tempColor = SystemColors.Highlight;
                switch (theme)
                {
                    // As with the selected-item colour, the three XP themes share one hover
                    // colour.
                    case Theme.XPBlue:
                        tempColor = Color.FromArgb(255, 195, 107);
                        break;
                    case Theme.XPGreen:
                        tempColor = Color.FromArgb(255, 195, 107);
                        break;
                    case Theme.XPSilver:
                        tempColor = Color.FromArgb(255, 195, 107);
                        break;
                    default:
                        // For the classic theme, the hover colour is plain white rather than a
                        // shade of Highlight.
                        tempColor = Color.White;
                        break;
                }
                return tempColor;
            }
        }
        public static Color SystemColors_OverItemToolbar
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                Color tempColor = SystemColors.Highlight;
                switch (theme)
                {
                    case Theme.XPBlue:
                        tempColor = Color.FromArgb(255, 195, 107);
                        break;
                    case Theme.XPGreen:
                        tempColor = Color.FromArgb(255, 195, 107);
                        break;
                    case Theme.XPSilver:
                        tempColor = Color.FromArgb(255, 195, 107);
                        break;
                    default:
                        Color col = SystemColors.Highlight;
                        tempColor = XPTheme.LighterColor(col, .7F);
                        break;
                }
                return tempColor;
            }
        }
        public static Color SystemColors_CellBackground
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                Color tempColor = SystemColors.Highlight;
                switch (theme)
                {
                    case Theme.XPBlue:
                        // This reads SystemColors_Control, which calls CurrentTheme again, so each
                        // get of this property reads the registry twice. The result lies halfway
                        // between the theme's control colour and white.
                        tempColor = XPTheme.LighterColor(XPTheme.SystemColors_Control, .5F);
                        break;
                    case Theme.XPGreen:
                        tempColor = XPTheme.LighterColor(XPTheme.SystemColors_Control, .5F);
                        break;
                    case Theme.XPSilver:
                        tempColor = XPTheme.LighterColor(XPTheme.SystemColors_Control, .5F);
                        break;
                    default:
                        Color col = SystemColors.Highlight;
                        // For the classic theme, Highlight is lightened by 80%, which leaves a
                        // pale tint of the system selection colour.
                        tempColor = XPTheme.LighterColor(col, .8F);
                        break;
                }
                return tempColor;
            }
        }
        public static Color SystemColors_Highlight
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                Color tempColor = SystemColors.Highlight;
                switch (theme)
                {
                    case Theme.XPBlue:
                        // Every XP theme starts from Color.Orange, which is then lightened below.
                        tempColor = Color.Orange;
                        break;
                    case Theme.XPGreen:
                        tempColor = Color.Orange;
                        break;
                    case Theme.XPSilver:
                        tempColor = Color.Orange;
                        break;
                    default:
                        tempColor = SystemColors.Highlight;
                        break;
                }
                Color col = tempColor;
                // Each channel moves about 70% of the way toward 255. The distance is divided by
                // 10 before multiplying, so the step is rounded down to a multiple of 7. For
                // Color.Orange (255, 165, 0), G becomes 165 + 9 * 7 = 228 and B becomes 0 + 25 * 7
                // = 175. The three-argument FromArgb sets alpha to 255.
                tempColor = Color.FromArgb(col.R + ((255 - col.R) / 10) * 7,
                                            col.G + ((255 - col.G) / 10) * 7,
                                            col.B + ((255 - col.B) / 10) * 7);
                return tempColor;
            }
        }
        public static Color SystemColors_ActiveCaptionText
        {
            get
            {
                XPTheme.Theme theme = XPTheme.CurrentTheme();
                Color tempColor = SystemColors.Highlight;
                switch (theme)
                {
                    case Theme.XPBlue:
                        tempColor = SystemColors.ActiveCaptionText;
                        break;
                    case Theme.XPGreen:
                        tempColor = SystemColors.ActiveCaptionText;
                        break;
                    case Theme.XPSilver:
                        // Silver uses white, which the lightening below leaves unchanged because
                        // 255 - 255 = 0.
                        tempColor = Color.White;
                        break;
                    default:
                        tempColor = SystemColors.ActiveCaptionText;
                        break;
                }
                Color col = tempColor;
                // This applies the same integer lightening as SystemColors_Highlight, now to the
                // caption text colour.
                tempColor = Color.FromArgb(col.R + ((255 - col.R) / 10) * 7,
                                       col.G + ((255 - col.G) / 10) * 7,
                                       col.B + ((255 - col.B) / 10) * 7);
                return tempColor;
            }
        }
        /// <summary>
        /// Subtracts the given fraction of each channel, truncating toward zero. A fraction of 0
        /// returns the same RGB and 1 gives black. A value outside 0 to 1 yields channels outside 0
        /// to 255, and FromArgb then throws ArgumentException. Alpha is reset to 255.
        /// </summary>
        public static Color DarkerColor(Color c, float _PercentageAll)
        {
            return Color.FromArgb((int)(c.R - c.R * _PercentageAll),
                                    (int)(c.G - c.G * _PercentageAll),
                                    (int)(c.B - c.B * _PercentageAll));
        }
        /// <summary>
        /// Per-channel form of DarkerColor. Each fraction applies only to its own channel, with the
        /// same 0 to 1 range.
        /// </summary>
        public static Color DarkerColor(Color c, float _PercentageR, float _PercentageG, float _PercentageB)
        {
            return Color.FromArgb((int)(c.R - c.R * _PercentageR),
                                    (int)(c.G - c.G * _PercentageG),
                                    (int)(c.B - c.B * _PercentageB));
        }

        /// <summary>
        /// Moves each channel toward 255 by the given fraction of its remaining distance, then
        /// truncates. For example, 100 at 0.5 gives 100 + 77.5 = 177. A fraction of 1 gives white.
        /// Alpha is reset to 255.
        /// </summary>
        public static Color LighterColor(Color c, float _PercentageAll)
        {
            return Color.FromArgb((int)(c.R + (255 - c.R) * _PercentageAll),
                                    (int)(c.G + (255 - c.G) * _PercentageAll),
                                    (int)(c.B + (255 - c.B) * _PercentageAll));
        }
        /// <summary>
        /// Per-channel form of LighterColor. Fractions outside 0 to 1 produce out-of-range
        /// channels, which FromArgb rejects.
        /// </summary>
        public static Color LighterColor(Color c, float _PercentageR, float _PercentageG, float _PercentageB)
        {
            return Color.FromArgb((int)(c.R + (255 - c.R) * _PercentageR),
                                    (int)(c.G + (255 - c.G) * _PercentageG),
                                    (int)(c.B + (255 - c.B) * _PercentageB));
        }
	}
}
