/*
 * Keeps a fixed store of planets for 9 galaxies of 499 systems with 15 places each, one slot per
 * coordinate. It merges data parsed from pasted galaxy views, spy reports and battle reports into
 * that store. Text goes through the string processors and becomes Planet objects or reports, and
 * AddPlanet or AddMoon decides whether a slot is filled, updated or left alone. Each change sets a
 * dirty flag that only a successful Save or Load clears. Save and Load write or read the whole
 * array with BinaryFormatter, and Load admits only the types GalaxyBaseBinder allows.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;

namespace GalaxyMaster.GalaxyBaseKernel
{
	/// <summary>
	/// Data for one slot. The three report lists stay null until the first report of their kind is
	/// added, so every reader checks for null first.
	/// </summary>
	[Serializable]
	public class Planet
	{
		private Player owner;
		private string name;

		private Coordinates cords;
		
		/// <summary>
		/// srm_list holds moon spy reports, sr_list planet spy reports and br_list battle reports,
		/// filled by AddMoonReport, AddSpyReport and AddBattleReport.
		/// </summary>
		private ArrayList srm_list;
		private ArrayList sr_list;
		private ArrayList br_list;

		private bool has_moon;
		private bool has_asteroids;
		private bool has_debris;

		private string notes;

		/// <summary>
		/// Set from galaxy data in AddPlanet; a later spy report renames the planet only when it
		/// was scanned after this date.
		/// </summary>
		private System.DateTime galaxy_add_date;

		public Planet()
		{
			owner = null;
			cords = null;
			srm_list = null;
			sr_list = null;
			br_list = null;
		}

		/// <summary>
		/// Name, coordinates, notes and add date are kept.
		/// </summary>
		public void Clear()
		{
			owner = null;
			srm_list = null;
			sr_list = null;
			br_list = null;
			has_moon=false;
			has_asteroids=false;
			has_debris=false;
		}

		public void AddBattleReport(BattleReport br)
		{
			if(br_list==null)
			{
				br_list = new ArrayList();
			}
			br_list.Add(br);
		}

		/// <summary>
		/// Removes the first report older than the given number of days and every report after it,
		/// from the planet list and the moon list, and returns how many went from both.
		/// </summary>
		public int DeleteSpyReports(int days)
		{
			int amount=0;

			
			if(sr_list!=null)
			{
				foreach(SpyReport spy in sr_list)
				{
					// Age counts in whole days, truncated: a report 3.9 days old counts as 3, so
					// with days = 3 it stays, and at 4.1 days it is removed.
					TimeSpan difference = DateTime.Now - spy.ScanDate;
					if((int)difference.TotalDays > days)
					{
						int index = sr_list.IndexOf(spy);
						amount =sr_list.Count - index;
						// The break right after RemoveRange is what keeps the foreach from
						// failing on the modified list.
						sr_list.RemoveRange( index , sr_list.Count - index);
						break;
					}

				}
			}

			if(srm_list!=null)
			{
				foreach(SpyReport spy in srm_list)
				{
					TimeSpan difference = DateTime.Now - spy.ScanDate;
					if((int)difference.TotalDays > days)
					{
						int index = srm_list.IndexOf(spy);
						amount+=srm_list.Count - index;
						srm_list.RemoveRange( index , srm_list.Count - index);
						// Returning here or falling through gives the same total, planet removals
						// plus moon removals.
						return amount;
					}

				}
			}

			return amount;
		}


		/// <summary>
		/// Returns false and changes nothing when a report with the same ScanDate is already
		/// stored. Otherwise the list is sorted by SpyReport's own ordering and cut to the first
		/// max_spy_reports entries. With a limit of 5 and 6 stored, RemoveRange(5, 1) drops the
		/// last one.
		/// </summary>
		public bool AddSpyReport(SpyReport spy,int max_spy_reports)
		{
			if(sr_list==null)
			{
				sr_list = new ArrayList();
			}
			
			for(int i=0;i<sr_list.Count;i++)
			{
				if( ((SpyReport)sr_list[i]).ScanDate == spy.ScanDate)
				{
					return false;
				}
			}


			sr_list.Add(spy);
			sr_list.Sort();


			if(sr_list.Count > max_spy_reports)
			{
				sr_list.RemoveRange( max_spy_reports , sr_list.Count - max_spy_reports);
			}
			return true;
		}

		/// <summary>
		/// Same rules as AddSpyReport, applied to the moon list; HasMoon is not changed here.
		/// </summary>
		public bool AddMoonReport(SpyReport spy,int max_spy_reports)
		{
			if(srm_list==null)
			{
				srm_list = new ArrayList();
			}

			for(int i=0;i<srm_list.Count;i++)
			{
				if( ((SpyReport)srm_list[i]).ScanDate == spy.ScanDate)
				{
					return false;
				}
			}


			srm_list.Add(spy);
			srm_list.Sort();

			if(srm_list.Count > max_spy_reports)
			{
				srm_list.RemoveRange( max_spy_reports , srm_list.Count - max_spy_reports);
			}
			return true;
		}

		/// <summary>
		/// Throws a plain Exception when no battle report was ever added or n is outside 0 to
		/// count-1; BattleReportCount gives the valid range.
		/// </summary>
		public BattleReport GetBattleReport(int n)
		{
			if(br_list==null)
			{
				throw new Exception("GetBattleReport(int n); The br_list is null!");
			}

			if(n>=0 && n<br_list.Count)
			{
				return (BattleReport)br_list[n];
			}

			throw new Exception("GetBattleReport(int n); Index out of bounds");
		}
		
		/// <summary>
		/// Same checks as GetBattleReport, on the planet spy list, bounded by SpyReportPlanetCount.
		/// </summary>
		public SpyReport GetSpyReport(int n)
		{
			if(sr_list==null)
			{
				throw new Exception("GetSpyReport(int n); The sr_list is null!");
			}

			if(n>=0 && n<sr_list.Count)
			{
				return (SpyReport)sr_list[n];
			}

			throw new Exception("GetSpyReport(int n); Index out of bounds");
		}

		public SpyReport GetSpyReportMoon(int n)
		{
			if(srm_list==null)
			{
				throw new Exception("GetSpyReportMoon(int n); The srm_list is null!");
			}

			if(n>=0 && n<srm_list.Count)
			{
				return (SpyReport)srm_list[n];
			}

			throw new Exception("GetSpyReportMoon(int n); Index out of bounds");
		}

		/// <summary>
		/// cords and name must be set. Texts of 9 characters or fewer get two tabs and longer ones
		/// get one, so columns line up: 1:2:3 (5 characters) gets two. A non-empty ally appears in
		/// brackets before the player name.
		/// </summary>
		public override string ToString()
		{
			string str;
			str = cords.ToString();
			if(str.Length <= 9) str += "\t\t"; else str += "\t";
			str += name;
			if(name.Length <= 9) str += "\t\t"; else str += "\t";
			if(owner!=null)
			{
				if(owner.PlayerAlly!="")
				{ 
					str = str + "[" + owner.PlayerAlly + "] ";
				}
				if(owner.PlayerName!="") 
				{ 
					str += owner.PlayerName;
				}
				
			}
			return str;
		}

		public Player Owner
		{
			get
			{
				return owner;
			}
			set
			{
				owner = value;
			}
		}

		public Coordinates Cords
		{ 
			get
			{
				return cords;
			}
			set
			{
				cords = value;
			}
		}

		public int SpyReportPlanetCount
		{
			get
			{
				if(sr_list!=null) return sr_list.Count;
				return 0;
			}
		}
		
		public int SpyReportMoonCount
		{
			get
			{
				if(srm_list!=null) return srm_list.Count;
				return 0;
			}
		}


		public bool HasMoon
		{
			get
			{
				return has_moon;
			}
			set
			{
				// Clearing the flag drops all moon spy reports; setting it does not create the
				// list.
				has_moon = value;
				if(value==false)
				{
					if(srm_list!=null)
					{
						srm_list.Clear();
					}
					srm_list =  null;
				}
			}
		}
		
		public bool HasDebris
		{
			get
			{
				return has_debris;
			}
			set
			{
				has_debris = value;
			}
		}

		public bool HasAsteroids
		{
			get
			{
				return has_asteroids;
			}
			set
			{
				// Marking asteroids discards the owner and both spy report lists but keeps name,
				// notes and battle reports; clearing the flag changes only the flag.
				if(value==true)
				{
					if(srm_list!=null)
					{
						srm_list.Clear();
					}

					if(sr_list!=null)
					{
						sr_list.Clear();
					}
					srm_list=null;
					sr_list=null;
					owner=null;
					has_asteroids = true;
					return;							
				}
				has_asteroids = false;
			}
		}

		public string PlanetName
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public int BattleReportCount
		{
			get
			{
				if(br_list!=null) return br_list.Count;
				return 0;
			}
		}

		public string Notes
		{
			get
			{
				return notes;
			}
			set
			{
				notes = value;
			}
		}
		public DateTime GalaxyAddDate
		{
			get
			{
				return galaxy_add_date;
			}
			set
			{
				galaxy_add_date = value;
			}

		}

	}

	/// <summary>
	/// Admits types from this assembly and, from mscorlib, System.Collections types plus DateTime,
	/// TimeSpan and String. A name not found in this assembly, or any other type, raises
	/// SerializationException, which Load reports as a failed load.
	/// </summary>
	internal class GalaxyBaseBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			string asm = new System.Reflection.AssemblyName(assemblyName).Name;
			if(asm == typeof(Planet).Assembly.GetName().Name)
			{
				Type t = typeof(Planet).Assembly.GetType(typeName);
				if(t != null) return t;
			}
			else if(asm == "mscorlib" && (typeName.StartsWith("System.Collections.", StringComparison.Ordinal)
				|| typeName == "System.DateTime" || typeName == "System.TimeSpan" || typeName == "System.String"))
			{
				return Type.GetType(typeName);
			}
			throw new SerializationException("Type not allowed: " + typeName);
		}
	}
		
	public class GalaxyBase
	{
		/// <summary>
		/// 9*15*499 = 67,365 slots. A coordinate g:s:p maps to (g-1)*7485 + (s-1)*15 + (p-1), so
		/// 2:3:4 gives 7485 + 30 + 3 = 7518. Values outside 1..9, 1..499 or 1..15 index past the
		/// array or land on another coordinate's slot.
		/// </summary>
		private Planet []array = new Planet[9*15*499];
		private bool dirty;
		/// <summary>
		/// Updated only by AddPlanet and AddBattleReportFromText, and null until one of them runs.
		/// </summary>
		private Coordinates last_added;

		public GalaxyBase()
		{
		}

		public Planet GetPlanet(int g,int s,int p)
		{
			return array[(g-1)*15*499 + (s-1)*15 + (p-1) ];
		}

		public Planet GetPlanet(Coordinates crd)
		{
			return array[(crd.Galaxy-1)*15*499 + (crd.System-1)*15 + (crd.Place-1) ];
		}

		/// <summary>
		/// Three cases. An empty slot takes plt itself. A plt without spy reports is galaxy data,
		/// and its name, owner and flags are merged into the stored planet. Otherwise only plt's
		/// first spy report is offered to the stored planet. Returns true when something changed.
		/// </summary>
		public bool AddPlanet(Planet plt,int max_reports)
		{
			long location = (plt.Cords.Galaxy-1)*15*499 + (plt.Cords.System-1)*15 + (plt.Cords.Place-1);

			last_added=plt.Cords;

			if(array[location]==null)
			{
				//this planet isn't in the galaxy yet
				array[location] = plt;
				dirty = true;
				return true;
			}
			else if(plt.SpyReportPlanetCount==0)
			{
				//this planet is in the galaxy but we'd rather have 
				//it from spy report here is data from galaxy...
				bool ok=false;

				// update add date so that we can prefer spy reports to galaxy data
				array[location].GalaxyAddDate = plt.GalaxyAddDate;
				
				//update planet name
				if(array[location].PlanetName != plt.PlanetName)
				{
					array[location].PlanetName = plt.PlanetName;
					ok=true;
				}
								
				//dodatkowe dwa warunki nakażą nam nadpisanie pola, w którym
				//znajdowała się planeta z nowymi danymi
				if(plt.PlanetName == "Zniszczona planeta" && plt.HasAsteroids)
				{
					// The HasAsteroids setter also clears the stored owner and spy reports.
					array[location].HasAsteroids = true;
					array[location].PlanetName = "Zniszczona planeta";
					ok=true;
				}
				else if(array[location].Owner == null)
				{
					// Copies the owner into a new Player rather than sharing plt's object.
					array[location].Owner = new Player(plt.Owner.PlayerName,plt.Owner.PlayerAlly);
					ok=true;
				}
				else
				{
					//update owner and ally
					if(array[location].Owner.PlayerAlly != plt.Owner.PlayerAlly)
					{
						array[location].Owner.PlayerAlly = plt.Owner.PlayerAlly;
						ok=true;
					}

					if(array[location].Owner.PlayerName != plt.Owner.PlayerName)
					{
						array[location].Owner.PlayerName = plt.Owner.PlayerName;
						ok=true;
					}
				}     

				
				if(array[location].HasMoon != plt.HasMoon)
				{
					array[location].HasMoon = plt.HasMoon;
					ok= true;
				}
				
				if(array[location].HasDebris != plt.HasDebris)
				{
					array[location].HasDebris = plt.HasDebris;
					ok= true;
				}

				if(array[location].HasAsteroids != plt.HasAsteroids)
				{
					array[location].HasAsteroids = plt.HasAsteroids;
					ok= true;
				}

				// Whenever something changed, the stored debris flag ends false, whatever was
				// copied above. The add-date update alone counts as no change and does not set
				// dirty.
				if(ok) 
				{
					dirty = ok;
					array[location].HasDebris=false;
				}
				return ok;
			}
			else if(array[location].AddSpyReport(plt.GetSpyReport(0),max_reports))
			{
				array[location].HasDebris=false;
				// The spy report's name wins only if the scan is newer than the last galaxy view
				// of this slot.
				if(array[location].GalaxyAddDate < plt.GetSpyReport(0).ScanDate)
				{
					array[location].PlanetName = plt.PlanetName;
				}
				dirty = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Walks galaxy, then system, then place, so the result is in coordinate order. Empty slots
		/// and planets flagged with debris are left out, and the result is a Planet[].
		/// </summary>
		public System.Array GetPlanetsToSend()
		{
			ArrayList planets = new ArrayList();
			for(int g=1;g<=9;g++)
			{
				for(int s=1;s<=499;s++)
				{
					for(int p=1;p<=15;p++)
					{

						if(GetPlanet(g,s,p) != null)
						{
							if(!GetPlanet(g,s,p).HasDebris)
							{
								planets.Add(GetPlanet(g,s,p));
							}
						}
					}
				}
			}
	
			return planets.ToArray(typeof(Planet));
		}

		
		public bool Save(string filename)
		{
			
			// FileMode.Create truncates an existing file before serializing, so a failed save
			// leaves it damaged.
			FileStream fs = new FileStream(filename,FileMode.Create);
			// Writes the entire array, empty slots included. On a serialization error the message
			// is shown, false is returned and dirty stays as it was. An error while opening the
			// file is not caught here.
			BinaryFormatter bf = new BinaryFormatter();
			
			try
			{
				bf.Serialize(fs,array);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Failed to serialize. Reason: " + e.Message);
				fs.Close();
				return false;
			}

			fs.Close();
			dirty = false;
			return true;
		}

		public bool Load(string filename)
		{

			// The array is replaced only when the whole file is read, so a failed load leaves the
			// base as it was.
			FileStream fs;
			try
			{
				fs = new FileStream(filename, FileMode.Open);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Failed to open file.\r\nReason: " + e.Message);
				return false;
			}

			BinaryFormatter bf;
			try
			{
				bf = new BinaryFormatter();
				bf.Binder = new GalaxyBaseBinder();
				// A file whose root object is not a Planet[] fails the cast and is reported like
				// any other deserialization error.
				array = (Planet[])bf.Deserialize(fs);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Failed to deserialize.\r\nReason: " + e.Message);
				fs.Close();
				return false;
			}
			
			fs.Close();
			dirty = false;
			return true;
		}

		public bool AddGalaxyFromText(string str)
		{
			StringGalaxyProcessor processor = new StringGalaxyProcessor();

			processor.Text = str;
			bool ok = false;
			if(processor.Process())
			{
				for(int i=0;i<15;i++)
				{
					// The limit of 1 matters only when the parsed planet carries spy reports. The
					// result is true if any of the 15 places changed.
					if( AddPlanet(processor.planets[i],1) )
					{
						ok=true;
					}

				}
			}
			return ok;
		}

		public int AddSpyReportFromText(string str,int max_reports)
		{
			StringSpyProcessor spy = new StringSpyProcessor();

			spy.Text=str;
			int amount=0;

			while(spy.GetPlanetFromString())
			{
				// A report with this name goes to the moon list at its coordinates instead of
				// making a planet.
				if(spy.NewPlanetName != "Księżyc")
				{
					// A temporary planet carries the single report; AddPlanet stores it directly
					// in an empty slot or merges its first report into the existing one.
					Planet plt = new Planet();

					plt.Cords = spy.NewCoordinates;
					plt.PlanetName = spy.NewPlanetName;
					plt.AddSpyReport(spy.NewSpyReport,max_reports);

					if(AddPlanet(plt,max_reports))
					{
						amount++;
					}
				}
				else
				{
					if(AddMoon(spy.NewSpyReport,spy.NewCoordinates,max_reports))
					{
						amount++;
					}
				}
				
			}

			// Counts only reports that were stored; reports whose scan date duplicates a stored
			// one are not counted.
			return amount;
		}


		public bool AddBattleReportFromText(string str)
		{
			StringReportProcessor report_processor = new StringReportProcessor();
			BattleReport report;
			if(report_processor.GetReportFromString(str))
			{
				report = report_processor.ReportData;
			}
			else
			{
				return false;
			}

			long location = (report.Cords.Galaxy-1)*15*499 + (report.Cords.System-1)*15 + (report.Cords.Place-1);

			last_added=report.Cords;

			// planeta o takich współrzędnych nie została jeszcze dodana
			if(array[location]==null)
			{
				// An unknown coordinate gets a placeholder planet named ?.
				array[location] = new Planet();
				array[location].Cords = report.Cords;
				array[location].PlanetName= "?";
				array[location].AddBattleReport(report);
				dirty=true;
				return true;
			}

			// planeta o takich współrzędnych została dodana, ale tego raportu bojowego jeszcze nie widziała
			for(int i=0;i<array[location].BattleReportCount;i++)
			{
				// A report whose BattleData equals a stored one counts as a duplicate and is
				// rejected.
				if( array[location].GetBattleReport(i).BattleData == report.BattleData)
				{ 
					return false;
				}
			}

			array[location].AddBattleReport(report);
			dirty=true;
			return true;
		}

		public void AddNotes(string str,Coordinates crd)
		{
			// Empty text on an empty slot does nothing, and non-empty text there creates a
			// placeholder planet. On an existing planet, empty text clears the notes, and dirty is
			// set only when the text differs.
			long location = (crd.Galaxy-1)*15*499 + (crd.System-1)*15 + (crd.Place-1);

			// no planet...
			if(array[location]==null && str=="")
			{
				return;
			}

			// new planet....
			if(array[location]==null && str!="")
			{
				array[location] = new Planet();
				array[location].Cords = crd;
				array[location].PlanetName= "?";
				array[location].Notes = str;
				dirty=true;
				return;
			}

			if(array[location].Notes!=str)
			{
				array[location].Notes=str;
				dirty=true;
			}
		}

		public int CleanSpyReports(int days)
		{
			// Sums DeleteSpyReports over every stored planet; dirty is set only when at least one
			// report was removed.
			int amount = 0;
			foreach(Planet plt in array)
			{
				if(plt!=null)
				{
					amount+=plt.DeleteSpyReports(days);
				}
			}
			if(amount!=0) 
				dirty = true;
			return amount;
		}


		//
		// moon management ....functions
		//

		private bool AddMoon(SpyReport spy,Coordinates cords,int max_reports)
		{
			// An empty slot gets a planet named ? ? ? with HasMoon set. On an existing planet,
			// HasMoon is set only when the report was new. last_added is not updated here.
			long location = (cords.Galaxy-1)*15*499 + (cords.System-1)*15 + (cords.Place-1);

			if(array[location]==null)
			{
				array[location] = new Planet();
				array[location].PlanetName = "? ? ?";
				array[location].Cords = cords;
				array[location].HasMoon = true;
				array[location].AddMoonReport(spy,max_reports);
				dirty=true;
				return true;
			}

			if(array[location].AddMoonReport(spy,max_reports) )
			{
				array[location].HasMoon = true;
				dirty=true;
				return true;
			}
			return false;
		}



		//
		// properties
		//

		public Coordinates LastAddedCoordinates
		{
			get
			{
				// Returns a new Coordinates built from last_added's values, not last_added itself.
				// Throws NullReferenceException before any planet or battle report was added.
				return new Coordinates(last_added.Galaxy,last_added.System,last_added.Place);
			}
		}


		public bool IsDirty
		{
			get
			{
				return dirty;
			}
			
		}

	}
}
