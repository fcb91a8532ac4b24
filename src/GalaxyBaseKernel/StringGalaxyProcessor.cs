/*
 * Parses pasted galaxy-view text into 15 Planet objects. Set Text, then call Process: it finds the
 * system header, reads the galaxy and system numbers, moves to the line after the header row and
 * lets ReadLine parse one tab-separated line per planet. Every helper shares the cursor pos.
 * GetStringAfterTab reads fields relative to pos without moving it, while GetClosestNum, SearchFor
 * and ReadLine advance it. Planets get positions 1–15 in line order.
 */
using System;
using GalaxyMaster.GalaxyBaseKernel;


namespace GalaxyMaster.GalaxyBaseKernel
{
	public class StringGalaxyProcessor
	{
		private string text;
		public Planet [] planets;
		
		private int pos;
		
		public StringGalaxyProcessor()
		{
			planets = new Planet [15];
		}
		
		/// <summary>
		/// Counts tabs from pos and returns the text between the tab-th tab and the next tab; e.g.
		/// for "a\tb\tc\t" with tab 2 it returns "c".
		/// </summary>
		private string GetStringAfterTab (int tab)
		{
			string retVal = "";
			int tabs = 0;
			int mypos = pos;
			
			while (true)
			{
				if (text [mypos] == '\t' && tabs != tab)
				{
					tabs++;
					mypos++;
				}
				else
					mypos++;
				if (tabs == tab)
				{
					if (text [mypos] == '\t')
						break;
					else
						retVal += text [mypos];
				}
			}
		
			return retVal;
		}
		
		public string Text
		{
			set { text = value; }
		}
		/// <summary>
		/// Skips non-digits, collects the first run of digits and leaves pos just after it; on
		/// "3:125" two calls yield 3, then 125.
		/// </summary>
		private long GetClosestNum ()
		{
			string str = "";
			
			int originalpos = pos;
			int mypos = pos;
		
			while (true)
			{
				if (text [mypos] >= '0' && text [mypos] <= '9')
					str += text [mypos];
				else
					if (str.Length > 0)
						break;
				mypos++;
			}
			
			if (str.Length == 0)
			{
				pos = originalpos;
				return -1;
			}
			
			pos = mypos;
						
			return Convert.ToInt32 (str);
		}
			
		/// <summary>
		/// Moves pos to str only when str occurs before the next "(Zasiedlone planety" marker or
		/// that marker is absent; otherwise it returns -1 and pos is unchanged.
		/// </summary>
		private int SearchFor (string str)
		{
			int tmp1 = text.IndexOf (str, pos);
			int tmp2 = text.IndexOf ("(Zasiedlone planety", pos);
			if ((tmp1 != -1 && tmp2 >= tmp1) || (tmp1 != -1 && tmp2 == -1))
			{
				pos = tmp1;
				return pos;
			}
			else
				return -1;
		}

		private string FindTag ()
		{
			string name = GetStringAfterTab (6);
			// Fields carry one trailing character that Substring drops; a two-space or empty field
			// means no value.
			if (name == "  " || name == "")
				name = "";
			else
				name = name.Substring (0, name.Length - 1);
			return name;
		}

		private string FindPlanetName ()
		{
			string name = GetStringAfterTab (2);
			
			if (name == "  " || name == "")
				name = "";
			else
			{
				name = name.Substring (0, name.Length - 1);
				// Cuts at the first "(" and also drops the character before it, so "Name (x) "
				// becomes "Name".
				int pos = name.IndexOf ("(");
				if (pos != -1)
					name = name.Substring (0, pos - 1);
			}
			return name;
		}
		
		private bool CheckMoon ()
		{
			string name = GetStringAfterTab (3);
			if (name.IndexOf ("M Rozmiar") != -1)
				return true;
			return false;
		}

		private bool CheckDebris ()
		{
			return false;
		}

		private bool CheckAsteroids ()
		{
			string name = GetStringAfterTab (2);
			string mail = GetStringAfterTab (5);
			// A planet is treated as destroyed only when the planet field equals this marker text
			// and the player field is exactly two spaces.
			if (name == "Zniszczona planeta " && mail == "  ")
				return true;

			return false;
		}
		private string FindPlayerName ()
		{
			string name = GetStringAfterTab (5);
			
			if (name == "  " || name == "")
				name = "";
			else
				name = name.Substring (0, name.Length - 1);
			return name;	
		}

		private Planet ReadLine ()
		{
			Planet planet = new Planet ();
			
			if (CheckMoon ())
				planet.HasMoon = true;

			if (CheckDebris ())
				planet.HasDebris = true;

			if (CheckAsteroids ())
			{
				planet.HasAsteroids = true;
				planet.PlanetName = "Zniszczona planeta";
				// Jumps pos to the start of the next line, skipping the remaining fields.
				pos = text.IndexOf ("\n", pos) + 1;
				planet.GalaxyAddDate = System.DateTime.Now;
				return planet;
			}

			planet.Owner = new Player();
			planet.Owner.PlayerAlly = FindTag ();
			planet.PlanetName = FindPlanetName ();
			// A player name is read only when the planet name is non-empty.
			if (planet.PlanetName.Length > 0) planet.Owner.PlayerName = FindPlayerName();
			pos = text.IndexOf ("\n", pos) + 1;
			
			planet.GalaxyAddDate = System.DateTime.Now;

			return planet;
		}

		public bool Process ()
		{
			Coordinates cords = new Coordinates ();
			
			if (SearchFor ("Układ Słoneczny ") == -1)
				return false;
			// The occupied-planets marker must follow the header, or parsing stops with false.
			if (text.IndexOf ("(Zasiedlone planety:", pos) == -1)
				return false;
			// Moves 15 characters past the header marker's start so the number search begins
			// inside the header.
			pos += 15;
			
			// Read Galaxy and System numbers
			cords.Galaxy = (int)GetClosestNum();
			cords.System = (int)GetClosestNum();
				
			// Moves to the column-header row, then to its line break; pos++ lands on the first
			// planet line.
			SearchFor ("Akcje");
			SearchFor ("\n");
			
			pos++;
	
			for (int i = 0; i < 15; i++)
				planets [i] = ReadLine ();

			// fill planets with system and coords information
			for (int i = 0; i < 15; i++)
				planets[i].Cords = new Coordinates(cords.Galaxy, cords.System, i + 1);
				
			return true;
		}
	}
}
