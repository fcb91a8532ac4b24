/*
 * Holds a galaxy:system:place position whose parts stay within 1–9, 1–499 and 1–15. Every setter
 * and the three-argument constructor throw on a value outside its range, and the default
 * constructor starts at 1:1:1. Equality compares all three parts, and the class offers two text
 * forms: colon-separated for display and a fixed-width digit string.
 */
using System;
using GalaxyMaster.Languages.Kernel;
using System.Xml.Serialization;

namespace GalaxyMaster.GalaxyBaseKernel
{
	/// <summary>
	/// Galaxy coordinates structure.
	/// </summary>
	[ Serializable() ]
	public class Coordinates
	{
		/* variables */
		private int gal=1;
		private int sys=1;
		private int plc=1;

		/*
		** Constructors
		*/
		public Coordinates()
		{
		}	
		public Coordinates(Coordinates crd)
		{
			gal=crd.Galaxy;
			sys=crd.System;
			plc=crd.Place;
		}

		public Coordinates(int g,int s,int p)
		{
			// All three values are checked before any is stored, so (1,500,3) throws and yields no
			// object.
			if(g>=1 && g<=9 && s>=1 && s <= 499 && p>=1 && p<=15)
			{
				gal=g;sys=s;plc=p;
			}
			else throw(new Exception("Coordinates::Coordinates(int,int,int)\r\nInvalid values"));

		}
		/* properties */
		// Galaxy -
		public int Galaxy
		{
			set
			{
				if(value>=1 && value<=9)
				{
					gal=value;
				}
				else throw(new Exception("Coordinates::Galaxy\r\nInvalid value"));


			}
			get{return gal;}
		}
		// System -
		public int System
		{
			set
			{
				if(value>=1 && value<=499)
				{
					sys=value;
				}
				else throw(new Exception("Coordinates::System\r\nInvalid value"));
			}
			get{return sys;}
		}
		// Place -
		public int Place
		{
			set
			{
				if(value>=1 && value<=15)
				{
					plc=value;
				}
				else throw(new Exception("Coordinates::Place\r\nInvalid value"));
			}
			get{return plc;}
		}


		/*
		** Overloaded operators
		*/

		// equal
		public static bool operator ==(Coordinates l, Coordinates r)
		{
			if(l.Galaxy==r.Galaxy && l.System==r.System && l.Place==r.Place)
			{
				return true;
			}
			else return false;
		}
		// not equal
		public static bool operator !=(Coordinates l, Coordinates r)
		{
			if(l.Galaxy!=r.Galaxy || l.System!=r.System || l.Place!=r.Place)
			{
				return true;
			}
			else return false;
		}

		public override bool Equals(object o)
		{
			try
			{
				// A non-Coordinates argument makes the cast throw, and a null one makes the
				// operator throw on r.Galaxy; both land in the catch and give false.
				return (this==(Coordinates)o);
			}
			catch
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Sums the parts, so 1:2:3 and 3:2:1 share hash 6, while equal coordinates still get
			// equal hashes.
			return Galaxy+System+plc;
		}
		

		// to display:
		public override string ToString()
		{
			return gal.ToString()+":"+sys.ToString()+":"+plc.ToString();
		}
		public string ToLeadingZeroString()
		{
			string cstr="";
			cstr+=gal.ToString();

			int len;
			// System is padded to three digits and place to two, so 2:45:7 gives "204507"; within
			// the ranges above the result is always six digits.
			len=sys.ToString().Length;

			if(len==1) cstr+="00";
			if(len==2) cstr+="0";

			cstr+=sys.ToString();

			len=plc.ToString().Length;

			if(len==1) cstr+="0";

			cstr+=plc.ToString();

			return	cstr;
			
		}
	}
}
