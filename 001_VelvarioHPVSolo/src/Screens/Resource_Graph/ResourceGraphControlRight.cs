using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HReports;
using Velvario.HPV_Solo.Forms;

namespace Velvario.HPV_Solo.Screens.Resource_Graph
{
	/// <summary>
	/// Hosts a single PanelResGraph that fills the whole control.
	/// </summary>
	public class ResourceGraphControlRight : System.Windows.Forms.UserControl
	{
		public PanelResGraph panel;
		private System.ComponentModel.Container components = null;

		public ResourceGraphControlRight()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		// Required method for Designer support - do not modify 
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.panel = new PanelResGraph(false);
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(150, 150);
			this.panel.TabIndex = 0;
			// 
			// ResourceGraphControlLeft
			// 
			this.Controls.Add(this.panel);
			this.Name = "ResourceGraphControlLeft";
			this.ResumeLayout(false);

		}

	}
}
