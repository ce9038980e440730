/*
 * Builds five shared 16x16 image lists once, from this class's resources, when the class is first
 * used.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class Indicators
	{
		public static ImageList miscellaneous, constraint, contour, tasktype, workgroup;
        static Indicators()
        {
            InitializeComponent();
        }

        private static void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Indicators));
            miscellaneous = new System.Windows.Forms.ImageList();
            constraint = new System.Windows.Forms.ImageList();
            contour = new System.Windows.Forms.ImageList();
            tasktype = new System.Windows.Forms.ImageList();
            workgroup = new System.Windows.Forms.ImageList();
            // 
            // miscellaneous
            // 
            miscellaneous.ImageSize = new System.Drawing.Size(16, 16);
            miscellaneous.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("miscellaneous.ImageStream")));
            miscellaneous.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // constraint
            // 
            constraint.ImageSize = new System.Drawing.Size(16, 16);
            constraint.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("constraint.ImageStream")));
            constraint.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contour
            // 
            contour.ImageSize = new System.Drawing.Size(16, 16);
            contour.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("contour.ImageStream")));
            contour.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tasktype
            // 
            tasktype.ImageSize = new System.Drawing.Size(16, 16);
            tasktype.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tasktype.ImageStream")));
            tasktype.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // workgroup
            // 
            workgroup.ImageSize = new System.Drawing.Size(16, 16);
            workgroup.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("workgroup.ImageStream")));
            workgroup.TransparentColor = System.Drawing.Color.Transparent;
        }

        public Indicators()
        {
        }
	}
}
