/*
 * Holds the text markers that the spy-report parser searches for; they are null until assigned.
 */
namespace GalaxyMaster.Languages.Kernel
{
	/// <summary>
	/// Summary description for OtherStrings.
	/// </summary>
	public class OtherStrings
	{
		/// <summary>
		/// The parser treats the next EspionageChance as the end of a report and starts reading at
		/// ResourcesOn.
		/// </summary>
		public static string EspionageChance;
		public static string ResourcesOn;
		public static string Fleets;
		public static string Defense;
		public static string Buildings;
		public static string Research;
		public static string Metal;
		public static string Cristal;
		public static string Deuterium;
		public static string Energy;
		public static string OccupiedPlanets;
		public static string MSize;
		public static string DestroyedPlanet;
		public static string SolarSystem;
		public static string Actions;
		public static string At;
		public static string Moon;
		public OtherStrings()
		{
		}
	}
}
