// Replacement, written for this project, of the name order of the Velvario.HPV7 library.
using System;
using System.Collections;
using System.Globalization;

namespace Velvario.HPV7.Mpp
{
	/// <summary>Orders names (strings, or objects by their text) alphabetically, without case.</summary>
	public class NamesComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return string.Compare(x == null ? "" : x.ToString(), y == null ? "" : y.ToString(), true, CultureInfo.CurrentCulture);
		}
	}
}
