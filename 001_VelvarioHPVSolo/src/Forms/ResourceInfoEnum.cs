namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// The tab ResourceInfo opens on, in the order of its tabs.
	/// </summary>
	public enum ResourceInfoEnum
	{
		General,
		Cost,
		Notes,
		CustomField
	}
}
