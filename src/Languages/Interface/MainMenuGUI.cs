/*
 * Holds the main menu captions as static strings that start empty, grouped by menu: each short
 * Menu name is a top-level entry and the longer names beginning with it are its items.
 */
using System;

namespace GalaxyMaster.Languages.Interface
{
	/// <summary>
	/// Summary description for MainMenuGUI.
	/// </summary>
	public class MainMenuGUI
	{
		public MainMenuGUI()
		{
			
		}
		
		public static string MenuFile=String.Empty;
		public static string MenuFileLoad=String.Empty;
		public static string MenuFileNewBase=String.Empty;
		public static string MenuFileSave=String.Empty;
		public static string MenuFileSaveAs=String.Empty;
		public static string MenuFileExit=String.Empty;
		/// <summary>
		/// The Galaxy group covers adding from the clipboard, searching and cleaning the base.
		/// </summary>
		public static string MenuGalaxy=String.Empty;
		public static string MenuGalaxyAddFromClipboard=String.Empty;
		public static string MenuGalaxySearch=String.Empty;
		public static string MenuGalaxyCleanBase=String.Empty;
		public static string MenuSettings=String.Empty;
		public static string MenuSettingsOptions=string.Empty;
		public static string MenuHelp=String.Empty;
		public static string MenuHelpAbout=String.Empty;
	}
}
