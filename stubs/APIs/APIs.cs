// Replacement, written for this project, of the Win32 wrapper System.Runtime.InteropServices.APIs
// (only what Utils/Toolbar/SoloToolbar.cs uses).
using System.Drawing;

namespace System.Runtime.InteropServices.APIs
{
	public class APIsStructs
	{
		/// <summary>
		/// The Win32 RECT: edges in pixels, right and bottom exclusive.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public RECT(Rectangle rect)
			{
				left = rect.Left;
				top = rect.Top;
				right = rect.Right;
				bottom = rect.Bottom;
			}
		}
	}

	public class APIsUser32
	{
		[DllImport("user32.dll", EntryPoint = "ValidateRect")]
		private static extern bool NativeValidateRect(IntPtr hWnd, ref APIsStructs.RECT lpRect);

		/// <summary>
		/// Marks the area of the window as painted, so Windows does not paint it again. Where
		/// user32 does not exist (Mono on Linux) no native control paints the window, and it
		/// returns false as Windows does when nothing was validated.
		/// </summary>
		public static bool ValidateRect(IntPtr hWnd, ref APIsStructs.RECT lpRect)
		{
			try
			{
				return NativeValidateRect(hWnd, ref lpRect);
			}
			catch (DllNotFoundException)
			{
				return false;
			}
			catch (EntryPointNotFoundException)
			{
				return false;
			}
		}
	}
}
