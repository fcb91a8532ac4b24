/*
 * Holds the CleanForm texts as static strings that start empty; they must be assigned before a
 * CleanForm is built, because its InitializeComponent copies them.
 */
using System;

namespace GalaxyMaster.Languages.Interface
{
	/// <summary>
	/// Summary description for CleanFormGUI.
	/// </summary>
	public class CleanFormGUI
	{
		public CleanFormGUI()
		{
			
		}
		
		public static string WindowName=String.Empty;
		public static string ClearSpyReportsOlderThan=String.Empty;
		public static string ButtonClear=String.Empty;
		public static string ButtonCancel=String.Empty;
		public static string RemovedEntries=String.Empty;
		public static string Days=String.Empty;
		
	}
}
