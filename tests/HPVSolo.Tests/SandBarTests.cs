using System;
using System.Collections;
using System.Windows.Forms;
using Velvario.HPV_Solo;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// The menus and toolbars MainSolo's designer builds (TD.SandBar stand-in): a menu item's shortcut key and a
	/// toolbar button's BuddyMenu reach the Activate handler MainSolo wires.
	/// </summary>
	public class SandBarTests
	{
		[Fact]
		public void AShortcutKeyRunsItsMenuItemThroughTheFormsKeyProcessingOnlyWhileTheItemIsEnabled()
		{
			ArrayList shown = new ArrayList();
			Harness.Answer(delegate (Form form)
			{
				FileDialog dialog = Harness.FileDialogOf(form);
				if (dialog == null || shown.Contains(dialog))
					return false;
				shown.Add(dialog);
				Harness.Later(form, delegate { Harness.ChooseFile(dialog, Harness.Example("Example.mpp")); });
				return true;
			});
			MainSolo main = Harness.StartMain();
			// No plan: File > Print (Ctrl+P) is disabled and its key does nothing.
			Assert.False(PressKey(main, Keys.Control | Keys.P));
			Assert.Empty(shown);

			// File > Open (Ctrl+O): menuFileOpen_Click shows the Open dialog and opens the plan chosen there.
			Assert.True(PressKey(main, Keys.Control | Keys.O));

			Assert.Single(shown);
			Assert.Equal("Office Move", main.mFile.ProjectHeader.ProjectTab);
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void AToolbarButtonRunsTheHandlerOfItsBuddyMenuItem()
		{
			Harness.Answer(null);
			MainSolo main = Harness.StartMain();
			OpenExample(main);
			TD.SandBar.ButtonItem close = (TD.SandBar.ButtonItem)Harness.Field(main, "toolBarClose");
			Assert.Same(Harness.Field(main, "menuFileClose"), close.BuddyMenu);

			// The button is enabled as its menu item is once a plan is open.
			ToolStrip strip = (ToolStrip)((Control)Harness.Field(main, "toolBarStandard")).Controls[0];
			ToolStripItem button = null;
			foreach (ToolStripItem item in strip.Items)
				if (item.ToolTipText == close.ToolTipText)
					button = item;
			Assert.True(button.Enabled);
			button.PerformClick();

			// menuFileClose_Click closed the plan and disabled the commands that need one.
			Assert.Null(main.mFile);
			Assert.False(button.Enabled);
			Assert.Empty(Harness.Messages);
		}

		/// <summary>File > Open's FileOpen with Examples/Example.mpp.</summary>
		static void OpenExample(MainSolo main)
		{
			Harness.FileOpen(main, Harness.Example("Example.mpp"));
			Assert.Equal("Office Move", main.mFile.ProjectHeader.ProjectTab);
		}

		/// <summary>A key pressed in the main window, as Windows Forms hands it to the form's ProcessCmdKey.</summary>
		static bool PressKey(MainSolo main, Keys keys)
		{
			Message msg = Message.Create(main.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero);
			return (bool)Harness.Call(main, "ProcessCmdKey", msg, keys);
		}
	}
}
