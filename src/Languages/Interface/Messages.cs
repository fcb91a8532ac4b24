namespace GalaxyMaster.Languages.Interface
{
	/// <summary>
	/// Summary description for Messages.
	/// </summary>
	public class Messages
	{
		/// <summary>
		/// Starts as null until a language assigns it.
		/// </summary>
		public static string sd;
		public Messages()
		{
			
		}
	}
}
