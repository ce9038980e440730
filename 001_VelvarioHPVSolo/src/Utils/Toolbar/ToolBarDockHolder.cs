namespace Velvario.HPV_Solo.Utils.Toolbar
{
	/// <summary>
	/// Holds one docked toolbar for ToolBarManager. MainSolo keeps fields of this type for its
	/// Standard, Formatting and Filter toolbars, which SandBar docks instead, so no member is used.
	/// </summary>
	public class ToolBarDockHolder
	{
	}
}
