using System;


using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Utils
{
    /// <summary>
    /// General useful methods go here.
    /// A Utility class, very similar to Math class.
    /// It has numerous useful static functions.
    /// </summary>
    internal class Util
    {
        /// <summary>
        /// Used only to turn RTF into plain text; one instance is shared by every call.
        /// </summary>
        private static System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();

        /// <summary>
        /// Returns text unchanged when it measures narrower than width. Otherwise it returns plain
        /// text of at most 256 characters, cut from the end with "..." appended. measure receives
        /// the width of whatever is returned. RTF input, recognised by its {\rtf1 prefix, is
        /// converted only when it does not fit.
        /// </summary>
        public static string StringToFit(string text, System.Drawing.Font font, int width, 
            System.Drawing.Graphics g, out int measure) {
            measure = (int)g.MeasureString(text, font).Width;
            if (measure < width)
                return text;

            // check for large strings first
            System.Boolean rtf = text.Length >= 6 && text.Substring(0, 6).CompareTo(@"{\rtf1") == 0;
            string txt;
            if (rtf)
            {
                rtb.Rtf = text;
                txt = rtb.Text;
            }
            else
            {
                txt = text;
            }
            // Capping the length bounds the loop to at most 257 measurements.
            if (txt.Length > 256) 
                txt = txt.Substring(0, 256);

            int i = txt.Length; // no need to go past the start of the string
            while (true) {
                System.Drawing.SizeF m = g.MeasureString(txt.Substring(0, i) + "...", font);
                // At i == 0 the result is "..." alone, returned even if it is still wider than
                // width.
                if (m.Width > width && i > 0) {
                    i--;
                    continue;
                }
                measure = (int)g.MeasureString(txt.Substring(0, i) + "...", font).Width;
                return txt.Substring(0, i) + "...";
            }
        }


        /// <summary>
        /// This determines what font you need to start out to have a chance of fitting
        /// the text in the given height/2 parameter.
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        public static System.Drawing.Font FontForHeight(System.Drawing.Graphics g, int height, int Zoom, bool Bold)
        {
            System.Drawing.Font F = null;
            // The start size uses integer maths: Zoom 150 gives 3000 / 100 = 30 points, and Zoom
            // 10 gives 2, which is raised to 5. Sizes then fall by 0.25 down to 3.
            for (float i = Math.Max(5, 20 * Zoom / 100) ; i >= 3.0; i -= 0.25f)
            {
                // Each rejected font is disposed; the caller owns the returned one.
                if (F != null) F.Dispose();

                F = new System.Drawing.Font("Arial", i, (Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular));
                if (F == null)
                {
                    throw new System.Exception("new Font returned null");
                }
                
                // Fit is judged on the height of the sample "MQ", which must be strictly below
                // height.
                if (g.MeasureString("MQ", F).Height < height)
                    return F;
                
            }
            // If no size fits, the 3-point font is returned even though it is too tall.
            return F;
        }

        /// <summary>
        /// This overload takes both bold and italic
        /// </summary>
        /// <returns></returns>
        public static System.Drawing.Font FontForHeight(System.Drawing.Graphics g, int height, int Zoom, bool Bold, bool Italic)
        {
            System.Drawing.Font F = null;
            // Same search as the overload above, with bold and italic combined when both are set.
            for (float i = Math.Max(5, 20 * Zoom / 100); i >= 3.0; i -= 0.25f)
            {
                if (F != null) F.Dispose();

                System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;

                if (Bold)
                {
                    style = System.Drawing.FontStyle.Bold;
                }
                if (Italic)
                {
                    if (Bold)
                        style |= System.Drawing.FontStyle.Italic;
                    else
                        style = System.Drawing.FontStyle.Italic;
                }

                F = new System.Drawing.Font("Arial", i, style);
                if (F == null)
                {
                    throw new System.Exception("new Font returned null");
                }

                if (g.MeasureString("MQ", F).Height < height)
                    return F;

            }
            return F;
        }
    }


}
