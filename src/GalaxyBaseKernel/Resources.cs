/*
 * Holds amounts of three resources as longs and gives them value semantics. Addition builds a new
 * object, and equality and hashing compare the three amounts.
 */
using System;

namespace GalaxyMaster.GalaxyBaseKernel
{
    [Serializable]
    public class Resources
    {
        private long met;
        private long cris;
        private long deut;
        
        public Resources()
        {
        }

        /// <summary>
        /// Stores the values as given; only the property setters skip negative values.
        /// </summary>
        public Resources(long met, long cri, long deu)
        {
            this.met = met;
            this.cris = cri;
            this.deut = deu;
        }

        public long Deuterium
        {
            get
            {
                return deut;
            }
            set
            {
                // A negative value is ignored and the old amount kept, as in Metal and Cristal.
                if(value>=0) deut = value;
            }
        }
        public long Metal
        {
            get
            {
                return met;
            }
            set
            {
                if(value >= 0) met = value;
            }

        }
        public long Cristal
        {
            get
            {
                return cris;
            }
            set
            {
                if(value >=0 ) cris = value;
            }

        }

        public bool IsEmpty()
        {
            if(met == 0 && cris == 0 && deut == 0)
            {
                return true;
            }
            return false;
        }

        public static Resources operator + (Resources l, Resources r)
        {
            // Both operands must be non-null; the result is a new object and neither operand
            // changes. (1,2,3) + (4,5,6) gives (5,7,9).
            return new Resources(l.Metal + r.Metal , l.Cristal + r.Cristal , l.Deuterium + r.Deuterium);
        }


        /// <summary>
        /// Compares amounts only; null equals only null, and Equals turns a failed cast into false.
        /// </summary>
        public static bool operator == (Resources l, Resources r)
        {
            if((object)l == null || (object)r == null)
                return (object)l == (object)r;
            return (l.Metal == r.Metal && l.Cristal == r.Cristal && l.Deuterium == r.Deuterium);
        }

        public static bool operator != (Resources l, Resources r)
        {
            if((object)l == null || (object)r == null)
                return (object)l != (object)r;
            return (l.Metal != r.Metal || l.Cristal != r.Cristal || l.Deuterium != r.Deuterium);
        }

        public override bool Equals(object o)
        {
            try
            {
                return (this == (Resources)o);
            }
            catch
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Sums the three amounts, so equal objects hash alike: (1,2,3) hashes to 6, and so
            // does (6,0,0).
            return ( (int)(this.met + this.cris + this.deut) );
        }

    }
    

}
