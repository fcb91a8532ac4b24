/*
 * Holds one spy report: a 56-slot stat array plus resources, energy, an espionage value, scan
 * level, scan date and a sent flag. CompareTo orders reports by scan date, newest first. The
 * indexer limits access to slots 0–55. GetImplodedDataString turns the array into one
 * semicolon-separated string. CalculateDefense and CalculateFleets turn fixed groups of slots into
 * Resources totals, and ScanLevel decides whether each one returns anything.
 */
using System;

namespace GalaxyMaster.GalaxyBaseKernel
{
	[Serializable()]
	public class SpyReport : IComparable
	{
		private Resources res;
		private long energy;
		private int espionage;
		private DateTime scan_date;
		private int scan_level;
		/// <summary>
		/// Public and serialized as array items named "Statistics"; code that indexes stats
		/// directly bypasses the indexer's 0–55 range check.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("Statistics")]
		public long[] stats;
		
		public bool sent;

		/// <summary>
		/// The comparison is reversed (the other report's date against this one's), so a newer
		/// report returns a negative value and sorts ahead of an older one.
		/// </summary>
		public int CompareTo (object obj)
		{
			if (obj is SpyReport)
			{
				SpyReport temp = (SpyReport) obj;
				return temp.ScanDate.CompareTo (this.ScanDate);
			}
			throw new ArgumentException ("SpyReport.CompareTo() : object is not a SpyReport");
		}
		public SpyReport()
		{ 
			res = new Resources();
			stats = new long[56];
			energy = 0;
			espionage = 0;
			scan_level = 0;
			sent = false;
		}
		/// <summary>
		/// Builds "v0;v1;...;v55;" by appending each value and a separator, then drops the final
		/// ';', so 56 values yield 55 separators.
		/// </summary>
		public string GetImplodedDataString ()
		{
			string t = string.Empty;
			foreach (long l in stats)
			{
				t += l.ToString();
				t += ";";
			}
			return t.Substring(0, t.Length - 1);
		}
		/// <summary>
		/// Negative slot values count as 0, so they cannot lower the summed totals.
		/// </summary>
		private long CheckStat (long stat)
		{
			if (stat < 0)
				return 0;
			else
				return stat;
		}
		public Resources CalculateDefense ()
		{
			
			Resources resources = new Resources ();
			
			resources.Deuterium = 0;
			resources.Metal = 0;
			resources.Cristal	= 0;	

			// Below scan level 2 the result stays all zero; fleets use a lower threshold of 1.
			if (scan_level < 2)
				return resources;
			
			// Each clamped slot value is multiplied by a fixed amount per resource and summed;
			// e.g. stats[46] = 3 adds 6000 Deuterium, 60000 Metal and 45000 Cristal.
			resources.Deuterium = 	CheckStat (stats [46]) * 2000	+
									CheckStat (stats [48]) * 30000;

			resources.Metal = 		CheckStat (stats [43]) * 2000	+
									CheckStat (stats [44]) * 1500	+
									CheckStat (stats [45]) * 6000	+
									CheckStat (stats [46]) * 20000	+
									CheckStat (stats [47]) * 2000	+
									CheckStat (stats [48]) * 50000	+
									CheckStat (stats [49]) * 10000	+
									CheckStat (stats [50]) * 50000;

			resources.Cristal =		CheckStat (stats [44]) * 500	+
									CheckStat (stats [45]) * 2000	+
									CheckStat (stats [46]) * 15000	+
									CheckStat (stats [47]) * 6000	+
									CheckStat (stats [48]) * 50000	+
									CheckStat (stats [49]) * 10000	+
									CheckStat (stats [50]) * 50000;
									
			return resources;
		}
		public Resources CalculateFleets ()
		{
			
			Resources resources = new Resources ();
			
			resources.Deuterium = 0;
			resources.Metal = 0;
			resources.Cristal	= 0;	
			
			if (scan_level < 1)
				return resources;

			// Uses slots 30–42; not every slot feeds every resource, e.g. slot 38 adds only
			// Cristal and slot 40 only Deuterium and Cristal.
			resources.Deuterium =	CheckStat (stats [34]) * 2000	+
									CheckStat (stats [36]) * 10000	+
									CheckStat (stats [37]) * 2000	+
									CheckStat (stats [39]) * 15000	+
									CheckStat (stats [40]) * 500	+
									CheckStat (stats [41]) * 15000	+
									CheckStat (stats [42]) * 1000000;

			resources.Metal =		CheckStat (stats [30]) * 2000	+
									CheckStat (stats [31]) * 6000	+
									CheckStat (stats [32]) * 3000	+
									CheckStat (stats [33]) * 6000	+
									CheckStat (stats [34]) * 20000	+
									CheckStat (stats [35]) * 40000	+
									CheckStat (stats [36]) * 10000	+
									CheckStat (stats [37]) * 10000	+
									CheckStat (stats [39]) * 50000	+
									CheckStat (stats [41]) * 60000	+
									CheckStat (stats [42]) * 5000000;

			resources.Cristal=		CheckStat (stats [30]) * 2000	+
									CheckStat (stats [31]) * 6000	+
									CheckStat (stats [32]) * 1000	+
									CheckStat (stats [33]) * 4000	+
									CheckStat (stats [34]) * 7000	+
									CheckStat (stats [35]) * 20000	+
									CheckStat (stats [36]) * 20000	+
									CheckStat (stats [37]) * 6000	+
									CheckStat (stats [38]) * 1000	+
									CheckStat (stats [39]) * 25000	+
									CheckStat (stats [40]) * 2000	+
									CheckStat (stats [41]) * 50000	+
									CheckStat (stats [42]) * 4000000;

			return resources;
		}

		// Properties

		public Resources Minerals
		{
			get { return res; }
			set { res = value; }
		}
		public long Energy
		{
			get { return energy; }
			set { energy = value; }
		}
		public int Espionage
		{
			get { return espionage; }
			set	{ espionage = value; }
		}
		public int ScanLevel
		{
			get { return scan_level; }
			set { scan_level = value; }
		}
		public DateTime ScanDate
		{
			get {return scan_date; }
			set { scan_date = value; }
		}

		// Indexer
		public long this[int n]
		{
			// Out-of-range reads return 0 instead of throwing.
			get {
					if (n >= 0 && n <= 55)
						return stats[n];
					else
						return 0;
				}
			// Out-of-range writes are ignored without error.
			set	{
					if (n >= 0 && n <= 55)
						stats[n] = value;
				}
		}
	}
}
