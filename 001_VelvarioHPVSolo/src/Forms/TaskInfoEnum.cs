namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// The tab TaskInfo opens on, in the order of its tabs.
	/// </summary>
	public enum TaskInfoEnum
	{
		General,
		Predecessors,
		Resources,
		Advanced,
		Notes,
		CustomFields
	}
}
