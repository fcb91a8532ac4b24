using System;

namespace GalaxyMaster.GalaxyBaseKernel
{
	/// <summary>
	/// Summary description for BattleReport.
	/// </summary>
	[Serializable()]
	public class BattleReport 
	{
		public string	BattleData;
		public Coordinates Cords;
		
		/// <summary>
		/// Returns the raw text, which is null when BattleData was never set.
		/// </summary>
		public override string ToString()
		{
			return this.BattleData;
		}
	}
}
