// Replacement, written for this project, of the project server access of the plan library Velvario.HPV7.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	public partial class MPPFile
	{
		/// <summary>Reads the plan with this ID that the project server central is logged on to hands over (an MPX
		/// plan), as Reprocess reads a file.</summary>
		public void LoadMSPCentral(MPPCentral central, int projectID)
		{
			Reprocess(central.GetProject(projectID));
			// A plan from the server opens with all its rows shown.
			DefaultVisibleItems = new ArrayList();
			foreach (Task t in AllTasks)
				DefaultVisibleItems.Add(t.UniqueID);
		}
	}
}
