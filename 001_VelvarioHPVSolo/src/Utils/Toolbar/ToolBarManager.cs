namespace Velvario.HPV_Solo.Utils.Toolbar
{
	/// <summary>
	/// Docks a form's toolbars. MainSolo keeps a field of this type, but its toolbars are docked
	/// in SandBar's ToolBarContainers, so no member is used.
	/// </summary>
	public class ToolBarManager
	{
	}
}
