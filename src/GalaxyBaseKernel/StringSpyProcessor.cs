using System;
using GalaxyMaster.Languages.Kernel;

namespace GalaxyMaster.GalaxyBaseKernel
{
	/// <summary>
	/// Class for extracting text messages from the server.
	/// </summary>
	public class StringSpyProcessor
	{
		/* variables */
		private string text;		// message with espionage data
		/// <summary>
		/// pos only moves forward, so the reads in GetPlanetFromString must follow the field order
		/// of the report.
		/// </summary>
		private int pos;			// current position in a message
		
		// used to return data:
		private SpyReport report;
		private string planet_name;
		private Coordinates cords;

		/*
		** Constructor
		*/
		public StringSpyProcessor()
		{
		}

		public string Text
		{
			set{text=value;pos=0;}
		}
		/*
		** Private methods:
		*/
		private int SearchFor(string str)
		{
			// returns position of searched string
			int temp;
			// A match counts only if it starts at or before the next EspionageChance. If none lies
			// ahead, esp_pos is -1 and every search fails. pos moves only on success, to the start
			// of the label.
			temp=text.IndexOf(str,pos);		// found!!
			
			// checks if it is not out of our scope
			int esp_pos=text.IndexOf(OtherStrings.EspionageChance,pos);
			
			// not found or out of our range, should stop
			if(temp==-1 || esp_pos < temp)
			{
				return -1;
			}
			
			// found, set at this place and return
			pos=temp; return pos;
		}
		/// <summary>
		/// Skips to the first digit, then reads digits and ignores '.' up to the next other
		/// character: "Metal: 1.234.567 " gives 1234567. Labels must hold no digits. Values above
		/// Int32.MaxValue throw OverflowException.
		/// </summary>
		private long GetClosestNum()
		{
			// takes number from current position in text and converts it
			string result_string="";
			
			int old_pos=pos;
			int temp=pos;
			while(true)
			{
				// dot is not copied, number shouldnt be more than milions, so we can safely skip
				// this characters
				if(text[temp]=='.')
				{
					temp++;
				}
				else
				{
					if(text[temp]>='0' && text[temp]<='9')
					{
						result_string+=text[temp];
					}
					else
					{
						// something else than dot or number is here
						if(result_string.Length!=0) break;
					}
					temp++;
				}
			}
			
			// not found, some return to previous position and return -1
			if(result_string.Length==0)
			{
				pos=old_pos; return	-1;
			}
			// we have found something, good!
			pos=temp; return System.Convert.ToInt32(result_string);
		}
		

		private string GetPlanetName()
		{
			// extract name :
			string name="";
			 
			SearchFor(OtherStrings.ResourcesOn);
			
			// The name starts a fixed 11 characters after the ResourcesOn match and stops one
			// character before '['. "Homeworld [1:2:3]" gives "Homeworld".
			pos=pos+11;
			
		
			do
			{
				name+=text[pos];
				pos++;
			}while(text[pos+1]!='[');
			
			return name;
		}
		private bool GetFleets()
		{
			// reverts search if not found
			int temp=pos;
			
			if(SearchFor(OtherStrings.Fleets)==-1)
			{
				pos=temp;
				return false;
			}
			return true;
		}
		
		private bool GetBuildings()
		{
			// reverts search if not found
			int temp=pos;
			
			if(SearchFor(OtherStrings.Buildings)==-1)
			{
				pos=temp;
				return false;
			}
			return true;
		}		
	
		private bool GetDefense()
		{
			// reverts search if not found
			int temp=pos;
			
			if(SearchFor(OtherStrings.Defense)==-1)
			{
				pos=temp;
				return false;
			}
			return true;
		}
		
		private bool GetResearch()
		{
			// reverts search if not found
			int temp=pos;
			if(SearchFor(OtherStrings.Research)==-1)
			{
				pos=temp;
				return false;
			}
			return true;
		}	
		
		private long GetNumAfter(string str)
		{
			// reverts search if not found
			int temp=pos;
			// An absent name gives -1 with pos unchanged, and that -1 is stored in the slot.
			if(SearchFor(str)==-1)
			{
				pos=temp; return -1;
			}			
			return	GetClosestNum();
		}
		
		/*
		** Public methods:
		*/
		
		public bool GetPlanetFromString()
		{
			// check if parsable
			if(text.IndexOf(OtherStrings.ResourcesOn,pos)==-1) return false;
			// get name:
			planet_name=GetPlanetName();
			
			// galaxy cords:
			cords=new Coordinates();
			// An out-of-range galaxy, system or place makes the setter throw.
			cords.Galaxy=(int)GetClosestNum();
			cords.System=(int)GetClosestNum();
			cords.Place=(int)GetClosestNum();
						
			// date: C# evaluates arguments left to right, so the five numbers are read as month,
			// day, hour, minute and second. The year is always the current one.
			System.DateTime now=new DateTime(System.DateTime.Now.Year,(int)GetClosestNum(),(int)GetClosestNum(),(int)GetClosestNum(),(int)GetClosestNum(),(int)GetClosestNum());
			
			// resources
			report=new SpyReport();
			report.ScanDate=now;
			report.Minerals.Metal=GetClosestNum();
			report.Minerals.Cristal=GetClosestNum();
			report.Minerals.Deuterium=GetClosestNum();
			report.Energy=GetClosestNum();
			
			// scan level
			report.ScanLevel=0;
			
			//fleets, deff
			if(GetFleets())
			{
				// Sections nest, so ScanLevel, 0 to 4, counts fleets, defence, buildings and
				// research found in that order.
				report.ScanLevel+=1;
				// Searches stop at EspionageChance, not at the next header, so a name missing here
				// can match later text.
				report[30]=GetNumAfter(SpyReportNames.SmallCargoShip);
				report[31]=GetNumAfter(SpyReportNames.LargeCargoShip);
				report[32]=GetNumAfter(SpyReportNames.LightFighter);
				report[33]=GetNumAfter(SpyReportNames.HeavyFighter);
				report[34]=GetNumAfter(SpyReportNames.Cruiser);
				report[35]=GetNumAfter(SpyReportNames.BattleShip);
				report[36]=GetNumAfter(SpyReportNames.ColonyShip);
				report[37]=GetNumAfter(SpyReportNames.Recycler);
				report[38]=GetNumAfter(SpyReportNames.EspionageProbe);
				report[39]=GetNumAfter(SpyReportNames.Bomber);
				report[40]=GetNumAfter(SpyReportNames.SolarSatellite);
				report[41]=GetNumAfter(SpyReportNames.Destroyer);
				report[42]=GetNumAfter(SpyReportNames.DeathStar);

				if(GetDefense())
				{
					report.ScanLevel+=1;
					report[43]=GetNumAfter(SpyReportNames.MissileLauncher);
					report[44]=GetNumAfter(SpyReportNames.SmallLaser);
					report[45]=GetNumAfter(SpyReportNames.HeavyLaser);
					report[46]=GetNumAfter(SpyReportNames.GaussCannon);
					report[47]=GetNumAfter(SpyReportNames.IonCannon);
					report[48]=GetNumAfter(SpyReportNames.PlasmaCannon);
					report[49]=GetNumAfter(SpyReportNames.SmallShieldDome);
					report[50]=GetNumAfter(SpyReportNames.LargeShieldDome);
					report[51]=GetNumAfter(SpyReportNames.AntiballisticMissile);
					report[52]=GetNumAfter(SpyReportNames.InterplanetaryMissiles);
					
					if(GetBuildings())
					{
						report.ScanLevel+=1;
						report[0]=GetNumAfter(SpyReportNames.MetalMine);
						report[1]=GetNumAfter(SpyReportNames.CrystalMine);
						report[2]=GetNumAfter(SpyReportNames.DeuteriumSynthesizer);
						report[3]=GetNumAfter(SpyReportNames.SolarPlant);
						report[4]=GetNumAfter(SpyReportNames.FusionPlant);
						report[5]=GetNumAfter(SpyReportNames.RoboticFactory);
						report[6]=GetNumAfter(SpyReportNames.NaniteFactory);
						report[7]=GetNumAfter(SpyReportNames.Shipyard);
						report[8]=GetNumAfter(SpyReportNames.MetalStorage);
						report[9]=GetNumAfter(SpyReportNames.CrystalStorage);
						report[10]=GetNumAfter(SpyReportNames.DeuteriumTank);
						report[11]=GetNumAfter(SpyReportNames.ResearchLab);
						report[12]=GetNumAfter(SpyReportNames.Terraformer);
						report[13]=GetNumAfter(SpyReportNames.AllyDepot);
						// The moon buildings, slots 53 to 55, are read within the buildings
						// section.
						report[14]=GetNumAfter(SpyReportNames.RocketSilo);
						
						// moon stuff
						report[53]=GetNumAfter(SpyReportNames.LunarBase);
						report[54]=GetNumAfter(SpyReportNames.SensorPhalanx);
						report[55]=GetNumAfter(SpyReportNames.JumpGate);
						
						if(GetResearch())
						{
							report.ScanLevel+=1;
							report[15]=GetNumAfter(SpyReportNames.EspionageTechnology);
							report[16]=GetNumAfter(SpyReportNames.ComputerTechnology);
							report[17]=GetNumAfter(SpyReportNames.WeaponTechnology);
							report[18]=GetNumAfter(SpyReportNames.ShieldingTechnology);
							report[19]=GetNumAfter(SpyReportNames.ArmourTechnology);
							report[20]=GetNumAfter(SpyReportNames.EnergyTechnology);
							report[21]=GetNumAfter(SpyReportNames.HyperspaceTechnology);
							report[22]=GetNumAfter(SpyReportNames.CombustionEngine);
							report[23]=GetNumAfter(SpyReportNames.ImpulseEngine);
							report[24]=GetNumAfter(SpyReportNames.HyperspaceEngine);
							report[25]=GetNumAfter(SpyReportNames.LaserTechnology);
							report[26]=GetNumAfter(SpyReportNames.IonTechnology);
							report[27]=GetNumAfter(SpyReportNames.PlasmaTechnology);
							report[28]=GetNumAfter(SpyReportNames.IntergalactigResearch);
							report[29]=GetNumAfter(SpyReportNames.GravitonTechnology);
						}
					}
				}
			}
			
			// espionage	:
			report.Espionage=(int)GetNumAfter(OtherStrings.EspionageChance);
			
			// Searching for EspionageChance itself passes the bound, because the match equals
			// esp_pos. Bad numbers, dates or coordinates throw rather than return false.
			return true;
		}
		
		public SpyReport NewSpyReport
		{
			get {return report;}
		}
		
		public string NewPlanetName
		{
			get {return planet_name;}
		}
		
		public Coordinates NewCoordinates
		{
			get {return cords;}
		}
	}
}
