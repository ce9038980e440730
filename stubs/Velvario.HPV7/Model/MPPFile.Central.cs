// Replacement, written for this project, of the project server access of the plan library Velvario.HPV7.
using System;
using System.Collections;
using System.Data;

namespace Velvario.HPV7.Mpp
{
	public partial class MPPFile
	{
		/// <summary>Reads a plan from a project server (later work).</summary>
		public void LoadMSPCentral(MPPCentral central, int projectID)
		{
			throw new NotSupportedException("Opening plans from a project server is not available in this build.");
		}
	}
}
