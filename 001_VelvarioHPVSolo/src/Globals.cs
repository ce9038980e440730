namespace Velvario.HPV_Solo
{
	/// <summary>
	/// Values shared between the start form and Solo.Main.
	/// </summary>
	public class Globals
	{
		/// <summary>
		/// What the start form (License/hpv) leaves in its HPVAction for Main: go on to the main
		/// window after Try, or straight on to view a file with a full licence. Any other value
		/// (0, or 3 = Cancel) ends the program.
		/// </summary>
		public enum HPVActions
		{
			hpv_NEW = 1,
			hpv_OPEN = 2
		}
	}
}
