/*
 * Stores a player's name and alliance tag and reads status flags from markers at the end of the
 * name.
 */
using System;
namespace GalaxyMaster.GalaxyBaseKernel
{
	/// <summary>
	/// Summary description for Player.
	/// </summary>
	[Serializable()]
	public class Player
	{
		private string name=String.Empty;
		private string ally=String.Empty;
			
		/*
		 * Constructors
		 */
		public Player()
		{
		}
		public Player(string name, string ally)
		{
			this.name=name;
			this.ally=ally;
		}
		
		
		public string PlayerName
		{
			set{this.name=value;}
			get{return name;}
		}
		
		public string PlayerAlly
		{
			set{this.ally=value;}
			get{return ally;}
		}
		
		/*
		 * Checks
		 */
		public bool IsNoob()
		{
			if(name==null) return false;
			
			// Only names longer than three characters are checked, so a bare "(s)" does not match
			// while "Bob(s)" does.
			if(name.Length>3)
			{
				if( name.Substring(name.Length-3,3)=="(s)")
				{
					return true;
				}
			}
			
			return false;
		}
		
		public bool IsOnHoliday()
		{
			if(name==null) return false;
			
			if(name.Length>3)
			{
				// Any name longer than three characters that ends in "u)" matches, whatever
				// precedes it.
				if(name.Substring(name.Length-2,2)=="u)")
				{
					return true;					
				}
			}
			
			return false;			
		}

		public bool IsInactive()
		{
			if(name==null) return false;
			
			if(name.Length>3)
			{
				// Upper-casing lets both "i)" and "I)" endings count.
				if(name.Substring(name.Length-2,2).ToUpper()=="I)")
				{
					return true;					
				}
			}
			
			return false;
		}
		
	}
}
