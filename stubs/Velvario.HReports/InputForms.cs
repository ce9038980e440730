// Replacement, written for this project, of the library Velvario.HReports: the input dialogs of report prompts.
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HReports
{
	/// <summary>A dialog with an input control and OK and Cancel.</summary>
	public abstract class InputForm : Form
	{
		protected InputForm(Control input)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(320, 84);
			input.SetBounds(10, 12, 300, 22);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(134, 48, 84, 26);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(226, 48, 84, 26);
			Controls.AddRange(new Control[] { input, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}

	/// <summary>Asks for a text.</summary>
	public class TextInput : InputForm
	{
		public TextInput() : base(new TextBox())
		{
		}
	}

	/// <summary>Asks for a number.</summary>
	public class NumericInput : InputForm
	{
		public NumericInput() : base(new NumericUpDown())
		{
		}
	}

	/// <summary>Asks to choose one of a list.</summary>
	public class ChoiceInput : InputForm
	{
		public ChoiceInput() : base(new ComboBox())
		{
		}
	}
}
