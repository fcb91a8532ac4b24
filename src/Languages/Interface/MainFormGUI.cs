/*
 * Holds MainForm's button, check box and label captions as static strings, each an empty string
 * until something assigns it.
 */
using System;

namespace GalaxyMaster.Languages.Interface
{
	/// <summary>
	/// GUI language strings for MainForm.
	/// </summary>
	public class MainFormGUI
	{
		public MainFormGUI()
		{
		}
		/// <summary>
		/// Because the fields are static, one assignment serves every form that reads them.
		/// </summary>
		public static string ButtonAddFromClipboard=String.Empty;
		public static string CheckBoxPlanet=String.Empty;
		public static string CheckBoxMoon=String.Empty;
		public static string CheckBoxBattleReport=String.Empty;
		public static string CheckBoxNotes=String.Empty;
		public static string LabelFleetValue=String.Empty;
		public static string LabelDefenseValue=String.Empty;
		public static string LabelDebris=String.Empty;
		public static string LabelSpyFromMoon=String.Empty;
		public static string LabelSpyFromPlanet=String.Empty;
	}
}
