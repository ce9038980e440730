namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// The tab AssignmentInfo opens on, in the order of its tabs.
	/// </summary>
	public enum AssignmentInfoEnum
	{
		General,
		Tracking,
		Notes
	}
}
