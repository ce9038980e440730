/*
 * Builds one shared 9×9-pixel ImageList from this class's embedded resources the first time the
 * type is used.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class PlusMinus
	{
		public static ImageList Images;


		/// <summary>
		/// Create the ImageList...
		/// </summary>
		static PlusMinus()
		{
			ResourceManager resources = new ResourceManager(typeof(PlusMinus));
			Images = new ImageList();
			Images.ImageSize = new Size(9, 9);
			Images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPlusMinus.ImageStream")));
			Images.TransparentColor = Color.Transparent;
		}

	}

}
