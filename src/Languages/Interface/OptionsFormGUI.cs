namespace GalaxyMaster.Languages.Interface
{
	/// <summary>
	/// Class with strings for the options window.
	/// </summary>
	public class OptionsFormGUI
	{
		/// <summary>
		/// These start as null, unlike the String.Empty interface strings.
		/// </summary>
		public static string LabelClipMonitor;
		public static string LabelLoadLastUsing;
		public static string LabelAutoSave;
		public static string LabelMaxSpyToRemeber;
		public static string LabelLastFileName;
		public static string WindowName;
		public OptionsFormGUI()
		{
		}
	}
}
