// Replacement, written for this project, of the library Velvario.Print: the number box of the program's dialogs.
using System.Windows.Forms;

namespace Velvario.Print
{
	/// <summary>The number box the timescale and options dialogs place (a Windows Forms NumericUpDown).</summary>
	public class SoloNumericUpDown : NumericUpDown
	{
	}
}
