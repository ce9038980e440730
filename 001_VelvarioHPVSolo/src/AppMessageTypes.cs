namespace Velvario.HPV_Solo
{
	/// <summary>
	/// Progress values passed to MainSolo.UpdateStatus.
	/// </summary>
	public class AppMessageTypes
	{
		/// <summary>
		/// No file is loading: the progress bar and the status text are cleared.
		/// </summary>
		public const int PROJECTTYPE = 0;
	}
}
