/*
 * Holds MCMC sampling settings (thinning, burn-in, steps) together with a seed choice for the
 * random generator. Only the Seed object and the three counts are serialized; RandomizeSeed, Seed1
 * and Seed2 are XML-ignored views kept in step with it. Setting Seed updates the flag and, for a
 * fixed Vector seed, copies its two elements into seed1 and seed2. Setting the flag swaps in a new
 * Seed object built from those stored numbers.
 */
using System.Xml.Serialization;

using RandomGeneratorData;

namespace BelriLor
{
    public class PredictionMcmcData
    {
        private bool randomizeSeed;
        private int seed1;
        private int seed2;
        private SeedData.Seed seed;
        private int thinning;
        private int burnin;
        private int steps;

        public PredictionMcmcData()
        {
            thinning = 0;
            burnin = 0;
            steps = 0;
            InitializeSeedData();
        }

        public PredictionMcmcData(int thinning, int burnin, int steps)
        {
            this.thinning = thinning;
            this.burnin = burnin;
            this.steps = steps;
            InitializeSeedData();
        }

        /// <summary>
        /// Starts from a fixed Vector seed, so randomizeSeed ends up false, and copies the Vector
        /// default pair into seed1 and seed2.
        /// </summary>
        private void InitializeSeedData()
        {
            seed = new SeedData.Vector();
            randomizeSeed = seed.GetType() == typeof(SeedData.Randomize);

            SeedData.Vector vectorSeed = new SeedData.Vector();

            seed1 = vectorSeed.Seed[0];
            seed2 = vectorSeed.Seed[1];
        }

        [XmlIgnore]
        public bool RandomizeSeed
        {
            get { return randomizeSeed; }
            set
            {
                randomizeSeed = value;

                if (randomizeSeed)
                {
                    seed = new SeedData.Randomize();
                }
                else
                {
                    // Turning randomizing off rebuilds a Vector from the stored seed1 and seed2,
                    // so numbers set while randomizing was on survive the switch.
                    seed = new SeedData.Vector(seed1, seed2);
                }
            }
        }

        [XmlIgnore]
        public int Seed1
        {
            get { return seed1; }
            set
            {
                seed1 = value;

                // Only a Vector seed holds numbers; under Randomize the value is just kept in
                // seed1 for later use.
                if (seed.GetType() == typeof(SeedData.Vector))
                {
                    ((SeedData.Vector)seed).Seed[0] = seed1;
                }
            }
        }

        [XmlIgnore]
        public int Seed2
        {
            get { return seed2; }
            set
            {
                seed2 = value;

                if (seed.GetType() == typeof(SeedData.Vector))
                {
                    ((SeedData.Vector)seed).Seed[1] = seed2;
                }
            }
        }

        public SeedData.Seed Seed
        {
            get { return seed; }
            set
            {
                seed = value;

                // XmlSerializer assigns this property on deserialization, so reading XML restores
                // the flag and the seed pair. The value must not be null, and any seed that is not
                // Randomize is cast to Vector and needs at least two elements.
                if (seed.GetType() == typeof(SeedData.Randomize))
                {
                    randomizeSeed = true;
                }
                else
                {
                    randomizeSeed = false;
                    seed1 = ((SeedData.Vector)seed).Seed[0];
                    seed2 = ((SeedData.Vector)seed).Seed[1];
                }
            }
        }

        public int Thinning
        {
            get { return thinning; }
            set { thinning = value; }
        }

        public int Burnin
        {
            get { return burnin; }
            set { burnin = value; }
        }

        public int Steps
        {
            get { return steps; }
            set { steps = value; }
        }
    }
}
