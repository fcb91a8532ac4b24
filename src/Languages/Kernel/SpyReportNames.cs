/*
 * Holds the localized names that the spy-report parser looks up one by one. After each name it
 * reads the next number into a fixed SpyReport index, or stores -1 when the name is not found
 * before the espionage-chance marker. The fields are null until assigned.
 */
namespace GalaxyMaster.Languages.Kernel
{
	/// <summary>
	/// Summary description for SpyReportNames.
	/// </summary>
	public class SpyReportNames
	{
		/// <summary>
		/// Buildings go to indexes 0–14; the parser reads AllyDepot into 13 and RocketSilo into 14,
		/// the reverse of their order here.
		/// </summary>
		public static string MetalMine;
		public static string CrystalMine;
		public static string DeuteriumSynthesizer;
		public static string SolarPlant;
		public static string FusionPlant;
		public static string RoboticFactory;
		public static string NaniteFactory;
		public static string Shipyard;
		public static string MetalStorage;
		public static string CrystalStorage;
		public static string DeuteriumTank;
		public static string ResearchLab;
		public static string Terraformer;
		public static string RocketSilo;
		public static string AllyDepot;
		/// <summary>
		/// Research goes to 15–29 and is read only when the fleet, defense and building sections
		/// were all found.
		/// </summary>
		public static string EspionageTechnology;
		public static string ComputerTechnology;
		public static string WeaponTechnology;
		public static string ShieldingTechnology;
		public static string ArmourTechnology;
		public static string EnergyTechnology;
		public static string HyperspaceTechnology;
		public static string CombustionEngine;
		public static string ImpulseEngine;
		public static string HyperspaceEngine;
		public static string LaserTechnology;
		public static string IonTechnology;
		public static string PlasmaTechnology;
		public static string IntergalactigResearch;
		public static string GravitonTechnology;
		/// <summary>
		/// Ships go to 30–42.
		/// </summary>
		public static string SmallCargoShip;
		public static string LargeCargoShip;
		public static string LightFighter;
		public static string HeavyFighter;
		public static string Cruiser;
		public static string BattleShip;
		public static string ColonyShip;
		public static string Recycler;
		public static string EspionageProbe;
		public static string Bomber;
		public static string SolarSatellite;
		public static string Destroyer;
		public static string DeathStar;
		/// <summary>
		/// Defenses go to 43–52.
		/// </summary>
		public static string MissileLauncher;
		public static string SmallLaser;
		public static string HeavyLaser;
		public static string GaussCannon;
		public static string IonCannon;
		public static string PlasmaCannon;
		public static string SmallShieldDome;
		public static string LargeShieldDome;
		public static string AntiballisticMissile;
		public static string InterplanetaryMissiles;
		/// <summary>
		/// Moon buildings go to 53–55 and are read along with the buildings section.
		/// </summary>
		public static string LunarBase;
		public static string SensorPhalanx;
		public static string JumpGate;
		public SpyReportNames()
		{

		}
	}
}
