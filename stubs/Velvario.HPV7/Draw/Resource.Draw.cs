// Replacement, written for this project, of part of the plan library Velvario.HPV7: a resource's own styles in the views.
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	public partial class Resource
	{
		/// <summary>What the resource has of its own in each view, by view name (Format).</summary>
		public Hashtable Styles = new Hashtable();
	}
}
