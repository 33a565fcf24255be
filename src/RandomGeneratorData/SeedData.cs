/*
 * Defines the seed choices for a random generator as XML-serializable types: a Vector carrying an
 * array of fixed seed values, or Randomize, which carries none. The XmlInclude attributes on the
 * abstract Seed let a Seed-typed property serialize as either subclass.
 */
using System.Xml.Serialization;

namespace RandomGeneratorData
{
    public class SeedData
    {
        public SeedData() { }

        [XmlInclude(typeof(Vector)), XmlInclude(typeof(Randomize))]
        public abstract class Seed
        {
            protected Seed() { }
        }

        public class Vector : Seed
        {
            private int[] seed;

            [XmlArrayItem("Element")]
            public int[] Seed
            {
                get { return seed; }
                set { seed = value; }
            }

            public Vector()
            {
                // Default fixed seed pair {1, 1}; PredictionMcmcData reads its initial seed1 and
                // seed2 from here.
                seed = new int[] { 1, 1 };
            }

            public Vector(int seed1, int seed2)
            {
                seed = new int[] { seed1, seed2 };
            }
        }

        public class Randomize : Seed
        {
            public Randomize() { }
        }
    }
}
