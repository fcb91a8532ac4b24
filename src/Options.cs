/*
 * Serializable application settings. The constructor sets the defaults: an empty last-file path,
 * clip monitoring, load-at-startup and auto-save off, five remembered spy reports and home
 * coordinates 1, 1, 1. Each property reads and writes its backing field with no validation;
 * MaxSpyReports wraps reports_remember and StartingCords wraps home_planet.
 */
using System;
using GalaxyMaster.GalaxyBaseKernel;

namespace GalaxyMaster
{
	[Serializable()]
	public class Options
	{
		private string			last_file;
		private bool			clip_monitor;
		private bool			load_at_startup;
		private bool			auto_save;
		private int				reports_remember;
		private Coordinates		home_planet;
		
		public Options()
		{
			last_file				= "";
			clip_monitor			= false;
			load_at_startup			= false;
			auto_save				= false;
			reports_remember		= 5;
			home_planet				= new Coordinates (1, 1, 1);
		}
		public string LastFile
		{
			get { return last_file;}
			set { last_file = value; }
		}
		public bool LoadAtStartup
		{
			get { return load_at_startup; }
			set { load_at_startup = value; }
		}
		public bool ClipMonitor
		{
			get { return clip_monitor; }
			set { clip_monitor = value; }
		}
		public bool AutoSave
		{
			get { return auto_save; }
			set { auto_save = value; }
		}
		public int MaxSpyReports
		{
			get { return reports_remember; }
			set { reports_remember = value; }
		}
		public Coordinates StartingCords
		{
			get { return home_planet; }
			set { home_planet = value; }
		}
	}
}
