/*
 * Holds the search window's label, column, button and title texts as static strings; they have no
 * initializer, so each is null until assigned.
 */
namespace GalaxyMaster.Languages.Interface
{
	/// <summary>
	/// Summary description for SearchFormGUI.
	/// </summary>
	public class SearchFormGUI
	{
		public static string LabelAllyTag;
		
		public static string ColumnCords;
		public static string ColumnName;
		public static string ColumnTag;
		public static string ColumnPlayer;
		public static string ButtonSearch;
		public static string ButtonOK;
		public static string ButtonClear;
		public static string WindowName;
		public SearchFormGUI()
		{
		}
	}
}
