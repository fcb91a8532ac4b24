/*
 * Shared static colours for the forms: control backgrounds (normal and checked), the main
 * background and text, ally tags, and three player-state colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalaxyMaster
{
	public class InterfaceColors
	{
		public InterfaceColors()
		{
		}
		
		public static Color ControlBgColor = Color.FromArgb (52, 69, 102);
		public static Color ControlBgColorChecked = Color.Firebrick;
		public static Color MainFormBg = Color.FromArgb (15, 27, 53);
		public static Color MainText = Color.FromArgb (230, 235, 251);
		public static Color AllyTag = Color.Lime;
		public static Color Noob = Color.FromArgb (160, 255, 160);
		public static Color Holiday = Color.FromArgb (135, 206, 235);
		public static Color Inactive = Color.FromArgb (153, 153, 153);
	}
}
