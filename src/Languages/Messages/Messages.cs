/*
 * Holds user-facing message texts as static string fields, split into informational and error
 * groups. None is initialized here, so each starts as null.
 */
using GalaxyMaster;

namespace GalaxyMaster.Languages.Messages
{
  public class InfoMessages
  {
	public static string NoData;
	public static string PlanetIsEmpty;
	public static string NoReportsFromPlanet;
	public static string NoReportsFromMoon;
	public static string NoBattleReport;
	public static string BattleReportAdded;
	public static string GalaxyAdded;
	public static string ReportsAdded;
	public static string BaseNotSaved;
	public static string BaseSaved;
	public static string BaseLoaded;
	public static string CreateBase;
  }
  
  public class ErrorMessages
  {
	public static string BaseNotSaved;
  }
}
