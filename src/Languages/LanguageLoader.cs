/*
 * Reads a language XML file and assigns every localized UI string to static fields in the
 * MainMenuGUI, MainFormGUI, SpyReportNames, OtherStrings, InfoMessages, ErrorMessages and
 * CleanFormGUI classes. The reader walks the file strictly in sequence, so group and element order
 * in the file must match the order of calls here. Any failure shows an error box, asks the
 * application to exit and returns false, and the reader is closed in every case.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using GalaxyMaster.Languages.Kernel;
using GalaxyMaster.Languages.Interface;
using GalaxyMaster.Languages.Messages;

namespace GalaxyMaster.Languages
{
	public class LanguageLoader
	{
		public LanguageLoader()
		{
		}
		
		/// <summary>
		/// Returns true only after the whole Lang element has been consumed group by group; the
		/// fields are set as each element is read, so a failure partway leaves the earlier groups
		/// loaded and the later ones unchanged.
		/// </summary>
		public static bool LoadLanguage (string file_name)
		{
			XmlTextReader reader = null;
			try
			{
				reader = new XmlTextReader (file_name);
				// With a null resolver the reader does not fetch external resources such as DTDs
				// or entities that the file refers to.
				reader.XmlResolver = null;
				// ReadStartElement skips whitespace and comments, then requires the next element
				// to be Lang, otherwise it throws XmlException, which the catch below handles.
				reader.ReadStartElement ("Lang");
				// MainMenuGUI
				reader.ReadStartElement ("MainMenuGUI");
					// Each ReadElementString requires the next element to have exactly this name,
					// returns its text content (empty for an empty element) and moves past its end
					// tag; a missing, renamed or reordered element, or one with child elements,
					// throws.
					MainMenuGUI.MenuFile						=	reader.ReadElementString ("MenuFile");
					MainMenuGUI.MenuHelp						=	reader.ReadElementString ("MenuHelp");
					MainMenuGUI.MenuFileExit					=	reader.ReadElementString ("MenuFileExit");
					MainMenuGUI.MenuFileLoad					=	reader.ReadElementString ("MenuFileLoad");
					MainMenuGUI.MenuFileNewBase					=	reader.ReadElementString ("MenuFileNewBase");
					MainMenuGUI.MenuFileSave					=	reader.ReadElementString ("MenuFileSave");
					MainMenuGUI.MenuFileSaveAs					=	reader.ReadElementString ("MenuFileSaveAs");
					MainMenuGUI.MenuGalaxy						=	reader.ReadElementString ("MenuGalaxy");
					MainMenuGUI.MenuGalaxyAddFromClipboard		=	reader.ReadElementString ("MenuGalaxyAddFromClipboard");
					MainMenuGUI.MenuGalaxySearch				=	reader.ReadElementString ("MenuGalaxySearch");
					MainMenuGUI.MenuGalaxyCleanBase				=	reader.ReadElementString ("MenuGalaxyCleanBase");
					MainMenuGUI.MenuHelpAbout					=	reader.ReadElementString ("MenuHelpAbout");
					MainMenuGUI.MenuSettings					=	reader.ReadElementString ("MenuSettings");
					MainMenuGUI.MenuSettingsOptions				=	reader.ReadElementString ("MenuSettingsOptions");
				// ReadEndElement requires the group's closing tag next, so an extra element inside
				// a group also fails the load.
				reader.ReadEndElement ();
				// MainFormGUI
				reader.ReadStartElement ("MainFormGUI");
					// The main-form group follows the menu group directly; the element names match
					// the field names.
					MainFormGUI.ButtonAddFromClipboard			=	reader.ReadElementString	("ButtonAddFromClipboard");
					MainFormGUI.CheckBoxPlanet					=	reader.ReadElementString	("CheckBoxPlanet");
					MainFormGUI.CheckBoxMoon					=	reader.ReadElementString	("CheckBoxMoon");
					MainFormGUI.CheckBoxBattleReport			=	reader.ReadElementString	("CheckBoxBattleReport");
					MainFormGUI.CheckBoxNotes					=	reader.ReadElementString	("CheckBoxNotes");
					MainFormGUI.LabelFleetValue					=	reader.ReadElementString	("LabelFleetValue");
					MainFormGUI.LabelDefenseValue				=	reader.ReadElementString	("LabelDefenseValue");
					MainFormGUI.LabelDebris						=	reader.ReadElementString	("LabelDebris");
					MainFormGUI.LabelSpyFromMoon				=	reader.ReadElementString	("LabelSpyFromMoon");
					MainFormGUI.LabelSpyFromPlanet				=	reader.ReadElementString	("LabelSpyFromPlanet");
				reader.ReadEndElement ();
				// SpyReportNames
				reader.ReadStartElement ("SpyReportNames");
					// This group is the longest sequence; its order must stay exactly as written,
					// and names such as IntergalactigResearch must match the file spelling
					// character for character.
					SpyReportNames.MetalMine						=	reader.ReadElementString	("MetalMine");
					SpyReportNames.CrystalMine						=	reader.ReadElementString	("CrystalMine");
					SpyReportNames.DeuteriumSynthesizer				=	reader.ReadElementString	("DeuteriumSynthesizer");
					SpyReportNames.SolarPlant						=	reader.ReadElementString	("SolarPlant");
					SpyReportNames.FusionPlant						=	reader.ReadElementString	("FusionPlant");
					SpyReportNames.RoboticFactory					=	reader.ReadElementString	("RoboticFactory");
					SpyReportNames.NaniteFactory					=	reader.ReadElementString	("NaniteFactory");
					SpyReportNames.Shipyard							=	reader.ReadElementString	("Shipyard");
					SpyReportNames.MetalStorage						=	reader.ReadElementString	("MetalStorage");
					SpyReportNames.CrystalStorage					=	reader.ReadElementString	("CrystalStorage");
					SpyReportNames.DeuteriumTank					=	reader.ReadElementString	("DeuteriumTank");
					SpyReportNames.ResearchLab						=	reader.ReadElementString	("ResearchLab");
					SpyReportNames.Terraformer						=	reader.ReadElementString	("Terraformer");
					SpyReportNames.RocketSilo						=	reader.ReadElementString	("RocketSilo");
					SpyReportNames.AllyDepot						=	reader.ReadElementString	("AllyDepot");
					SpyReportNames.EspionageTechnology				=	reader.ReadElementString	("EspionageTechnology");
					SpyReportNames.ComputerTechnology				=	reader.ReadElementString	("ComputerTechnology");
					SpyReportNames.WeaponTechnology					=	reader.ReadElementString	("WeaponTechnology");
					SpyReportNames.ShieldingTechnology				=	reader.ReadElementString	("ShieldingTechnology");
					SpyReportNames.ArmourTechnology					=	reader.ReadElementString	("ArmourTechnology");
					SpyReportNames.EnergyTechnology					=	reader.ReadElementString	("EnergyTechnology");
					SpyReportNames.HyperspaceTechnology				=	reader.ReadElementString	("HyperspaceTechnology");
					SpyReportNames.CombustionEngine					=	reader.ReadElementString	("CombustionEngine");
					SpyReportNames.ImpulseEngine					=	reader.ReadElementString	("ImpulseEngine");
					SpyReportNames.HyperspaceEngine					=	reader.ReadElementString	("HyperspaceEngine");
					SpyReportNames.LaserTechnology					=	reader.ReadElementString	("LaserTechnology");
					SpyReportNames.IonTechnology					=	reader.ReadElementString	("IonTechnology");
					SpyReportNames.PlasmaTechnology					=	reader.ReadElementString	("PlasmaTechnology");
					SpyReportNames.IntergalactigResearch			=	reader.ReadElementString	("IntergalactigResearch");
					SpyReportNames.GravitonTechnology				=	reader.ReadElementString	("GravitonTechnology");
					SpyReportNames.SmallCargoShip					=	reader.ReadElementString	("SmallCargoShip");
					SpyReportNames.LargeCargoShip					=	reader.ReadElementString	("LargeCargoShip");
					SpyReportNames.LightFighter						=	reader.ReadElementString	("LightFighter");
					SpyReportNames.HeavyFighter						=	reader.ReadElementString	("HeavyFighter");
					SpyReportNames.Cruiser							=	reader.ReadElementString	("Cruiser");
					SpyReportNames.BattleShip						=	reader.ReadElementString	("BattleShip");
					SpyReportNames.ColonyShip						=	reader.ReadElementString	("ColonyShip");
					SpyReportNames.Recycler							=	reader.ReadElementString	("Recycler");
					SpyReportNames.EspionageProbe					=	reader.ReadElementString	("EspionageProbe");
					SpyReportNames.Bomber							=	reader.ReadElementString	("Bomber");
					SpyReportNames.SolarSatellite					=	reader.ReadElementString	("SolarSatellite");
					SpyReportNames.Destroyer						=	reader.ReadElementString	("Destroyer");
					SpyReportNames.DeathStar						=	reader.ReadElementString	("DeathStar");
					SpyReportNames.MissileLauncher					=	reader.ReadElementString	("MissileLauncher");
					SpyReportNames.SmallLaser						=	reader.ReadElementString	("SmallLaser");
					SpyReportNames.HeavyLaser						=	reader.ReadElementString	("HeavyLaser");
					SpyReportNames.GaussCannon						=	reader.ReadElementString	("GaussCannon");
					SpyReportNames.IonCannon						=	reader.ReadElementString	("IonCannon");
					SpyReportNames.PlasmaCannon						=	reader.ReadElementString	("PlasmaCannon");
					SpyReportNames.SmallShieldDome					=	reader.ReadElementString	("SmallShieldDome");
					SpyReportNames.LargeShieldDome					=	reader.ReadElementString	("LargeShieldDome");
					SpyReportNames.AntiballisticMissile				=	reader.ReadElementString	("AntiballisticMissile");
					SpyReportNames.InterplanetaryMissiles			=	reader.ReadElementString	("InterplanetaryMissiles");
					SpyReportNames.LunarBase						=	reader.ReadElementString	("LunarBase");
					SpyReportNames.SensorPhalanx					=	reader.ReadElementString	("SensorPhalanx");
					SpyReportNames.JumpGate							=	reader.ReadElementString	("JumpGate");
				reader.ReadEndElement ();

				// OtherStrings
				reader.ReadStartElement ("OtherStrings");
					// Labels shared across views; they are read in the same strict order as the
					// groups above.
					OtherStrings.EspionageChance					=	reader.ReadElementString	("EspionageChance");
					OtherStrings.ResourcesOn						=	reader.ReadElementString	("ResourcesOn");
					OtherStrings.Fleets								=	reader.ReadElementString	("Fleets");
					OtherStrings.Defense							=	reader.ReadElementString	("Defense");
					OtherStrings.Buildings							=	reader.ReadElementString	("Buildings");
					OtherStrings.Research							=	reader.ReadElementString	("Research");
					OtherStrings.Metal								=	reader.ReadElementString	("Metal");
					OtherStrings.Cristal							=	reader.ReadElementString	("Cristal");
					OtherStrings.Deuterium							=	reader.ReadElementString	("Deuterium");
					OtherStrings.Energy								=	reader.ReadElementString	("Energy");
					OtherStrings.OccupiedPlanets					=	reader.ReadElementString	("OccupiedPlanets");
					OtherStrings.MSize								=	reader.ReadElementString	("MSize");
					OtherStrings.DestroyedPlanet					=	reader.ReadElementString	("DestroyedPlanet");
					OtherStrings.SolarSystem						=	reader.ReadElementString	("SolarSystem");
					OtherStrings.Actions							=	reader.ReadElementString	("Actions");
					OtherStrings.At									=	reader.ReadElementString	("At");
					OtherStrings.Moon								=	reader.ReadElementString	("Moon");
				reader.ReadEndElement ();

				// InfoMessages
				reader.ReadStartElement ("InfoMessages");
					// InfoMessages and ErrorMessages each have a BaseNotSaved element; they are
					// separate elements read into different fields, told apart only by their
					// enclosing group.
					InfoMessages.NoData						=	reader.ReadElementString	("NoData");
					InfoMessages.PlanetIsEmpty				=	reader.ReadElementString	("PlanetIsEmpty");
					InfoMessages.NoReportsFromPlanet		=	reader.ReadElementString	("NoReportsFromPlanet");
					InfoMessages.NoReportsFromMoon			=	reader.ReadElementString	("NoReportsFromMoon");
					InfoMessages.NoBattleReport				=	reader.ReadElementString	("NoBattleReport");
					InfoMessages.BattleReportAdded			=	reader.ReadElementString	("BattleReportAdded");
					InfoMessages.GalaxyAdded				=	reader.ReadElementString	("GalaxyAdded");
					InfoMessages.ReportsAdded				=	reader.ReadElementString	("ReportsAdded");
					InfoMessages.BaseNotSaved				=	reader.ReadElementString	("BaseNotSaved");
					InfoMessages.BaseSaved					=	reader.ReadElementString	("BaseSaved");
					InfoMessages.BaseLoaded					=	reader.ReadElementString	("BaseLoaded");
					InfoMessages.CreateBase					=	reader.ReadElementString	("CreateBase");
				reader.ReadEndElement ();

				// ErrorMessages
				reader.ReadStartElement ("ErrorMessages");
					// This group holds a single element, so its closing tag must follow it
					// immediately.
					ErrorMessages.BaseNotSaved				=	reader.ReadElementString	("BaseNotSaved");
				reader.ReadEndElement ();

				// CleanFormGUI
				reader.ReadStartElement ("CleanFormGUI");
					// Last group read; after its closing tag the method leaves the try without
					// consuming the closing Lang tag.
					CleanFormGUI.WindowName					=	reader.ReadElementString	("WindowName");
					CleanFormGUI.ClearSpyReportsOlderThan	=	reader.ReadElementString	("ClearSpyReportsOlderThan");
					CleanFormGUI.ButtonClear				=	reader.ReadElementString	("ButtonClear");
					CleanFormGUI.ButtonCancel				=	reader.ReadElementString	("ButtonCancel");
					CleanFormGUI.RemovedEntries				=	reader.ReadElementString	("RemovedEntries");
					CleanFormGUI.Days						=	reader.ReadElementString	("Days");
				reader.ReadEndElement ();
			}
			catch (Exception e)
			{
				// Also catches a missing or unreadable file, because opening and reading both
				// happen inside the try.
				MessageBox.Show ("Error message:\r\n" + e.Message + "\r\nPossibly language file error!\r\nApplication WILL NOT work properly.\r\nPlease download correct language file from http://downloads.example", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Application.Exit only asks the message loops to stop, so execution continues and
				// the method still returns false.
				Application.Exit();
				return false;
			}
			finally
			{
				// The null check covers a constructor failure, where reader was never assigned.
				if(reader != null)
					reader.Close();
			}
			// Reached only when every group was read.
			return true;
		}
	}
}
