/*
 * Serializes each settings class to an XML string and deserializes it back, the same way a calling
 * program does. Each test checks two things. The text must contain the element names and type
 * markers the file format depends on. The loaded object must hold the values that were set, plus
 * the constructor defaults for anything left untouched. Seeds get special attention: they are
 * written as either a seed vector or a randomize marker, depending on RandomizeSeed.
 */
using System.IO;
using System.Xml.Serialization;
using BelriLor;
using RandomGeneratorData;
using Xunit;

namespace BelriLor.Tests
{
    /// <summary>
    /// Saves and loads each settings class with XmlSerializer, as a calling program does.
    /// </summary>
    public class SettingsFileTests
    {
        /// <summary>
        /// A StringWriter keeps the whole round-trip in memory, so no test touches the file system.
        /// </summary>
        private static string Save<T>(T settings)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, settings);
            return writer.ToString();
        }

        private static T Load<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        [Fact]
        public void PredictionKeepsItsValuesAndSeed()
        {
            PredictionData prediction = new PredictionData();
            prediction.Input.Data = "patients.csv";
            prediction.Input.PoaIndicators = "12";
            prediction.Input.RegressionCoefficients = "Regression.csv";
            prediction.Output.Folder = "out";
            prediction.Mcmc.Thinning = 2;
            prediction.Mcmc.Burnin = 300;
            prediction.Mcmc.Steps = 4000;
            prediction.Mcmc.Seed1 = 7;
            prediction.Mcmc.Seed2 = 9;

            // The seed is written polymorphically: xsi:type names the concrete seed class, and
            // Seed1 and Seed2 each appear as an Element entry.
            string xml = Save(prediction);
            Assert.Contains("<Prediction", xml);
            Assert.Contains("xsi:type=\"Vector\"", xml);
            Assert.Contains("<Element>7</Element>", xml);
            Assert.Contains("<Element>9</Element>", xml);

            PredictionData loaded = Load<PredictionData>(xml);
            Assert.Equal("patients.csv", loaded.Input.Data);
            Assert.Equal("12", loaded.Input.PoaIndicators);
            Assert.Equal("Regression.csv", loaded.Input.RegressionCoefficients);
            Assert.Equal("out", loaded.Output.Folder);
            // IndividualPredictions was never set, so it keeps its default file name through save
            // and load.
            Assert.Equal("IndividualPredictions.csv", loaded.Output.IndividualPredictions);
            Assert.Equal(2, loaded.Mcmc.Thinning);
            Assert.Equal(300, loaded.Mcmc.Burnin);
            Assert.Equal(4000, loaded.Mcmc.Steps);
            // Setting Seed1 and Seed2 does not turn on RandomizeSeed.
            Assert.False(loaded.Mcmc.RandomizeSeed);
            Assert.Equal(7, loaded.Mcmc.Seed1);
            Assert.Equal(9, loaded.Mcmc.Seed2);

            prediction.Mcmc.RandomizeSeed = true;
            xml = Save(prediction);
            // With RandomizeSeed on, the Randomize marker is written instead of the Vector, and
            // loading it turns RandomizeSeed back on.
            Assert.Contains("xsi:type=\"Randomize\"", xml);
            Assert.True(Load<PredictionData>(xml).Mcmc.RandomizeSeed);
        }

        [Fact]
        public void SeedsTypedWhileRandomizedMakeTheVector()
        {
            // Seed is derived from RandomizeSeed, Seed1 and Seed2 rather than stored on its own.
            PredictionMcmcData mcmc = new PredictionData().Mcmc;
            mcmc.RandomizeSeed = true;
            mcmc.Seed1 = 3;
            mcmc.Seed2 = 5;
            // While randomizing, Seed is a Randomize object even though seeds 3 and 5 were typed.
            Assert.IsType<SeedData.Randomize>(mcmc.Seed);

            mcmc.RandomizeSeed = false;
            // Switching randomizing off brings back the typed seeds, so the Vector holds {3, 5}.
            Assert.Equal(new[] { 3, 5 }, Assert.IsType<SeedData.Vector>(mcmc.Seed).Seed);
        }

        [Fact]
        public void BatchKeepsItsSimulationsInOrder()
        {
            Batch batch = new Batch();
            batch.Simulations.Add("b/Analysis.xml");
            batch.Simulations.Add("a/Prediction.xml");

            string xml = Save(batch);
            Assert.Contains("<Simulations>", xml);
            Assert.Contains("<Simulation>b/Analysis.xml</Simulation>", xml);
            // Entries come back in the order they were added, as objects, so the expected array is
            // object[] rather than string[].
            Assert.Equal(new object[] { "b/Analysis.xml", "a/Prediction.xml" }, Load<Batch>(xml).Simulations.ToArray());
        }

        [Fact]
        public void AnalysisKeepsEveryGroup()
        {
            AnalysisData analysis = new AnalysisData();
            analysis.Input.Data = "patients.csv";
            analysis.Input.PoaIndicators = "4";
            analysis.Output.Folder = "out";
            analysis.Regression.UseGEE = false;
            analysis.Regression.LinearDependence.SvdTolerance = 1e-8;
            analysis.Regression.Parameters.MaxIterations = 40;
            analysis.Regression.ParametersMcmc.Tolerance = 1e-3;
            analysis.Mcmc.Temperature = 3;
            analysis.Mcmc.Enabled = true;
            analysis.Mcmc.BurnIn = 200;
            analysis.Mcmc.Samples = 5000;

            string xml = Save(analysis);
            // The trailing space shows the root element carries attributes, so an exact
            // "<Analysis>" would not match.
            Assert.Contains("<Analysis ", xml);
            // Several XML element names differ from the property names, so the test checks the
            // names the file actually uses.
            foreach (string element in new[] { "NumberOfPoaIndicators", "UseGeneralizedEstimatingEquations", "Tolerance", "ComparisonsTemperature", "IncludeUncertainty" })
            {
                Assert.Contains("<" + element + ">", xml);
            }

            AnalysisData loaded = Load<AnalysisData>(xml);
            Assert.Equal("patients.csv", loaded.Input.Data);
            Assert.Equal("4", loaded.Input.PoaIndicators);
            Assert.Equal("out", loaded.Output.Folder);
            Assert.Equal("Regression.csv", loaded.Output.RegressionCoefficients);
            Assert.False(loaded.Regression.UseGEE);
            Assert.Equal(1e-8, loaded.Regression.LinearDependence.SvdTolerance);
            Assert.Equal(40, loaded.Regression.Parameters.MaxIterations);
            // Parameters.Tolerance was never changed, so it keeps its 1e-6 default.
            Assert.Equal(1e-6, loaded.Regression.Parameters.Tolerance);
            Assert.Equal(1e-3, loaded.Regression.ParametersMcmc.Tolerance);
            Assert.Equal(3, loaded.Mcmc.Temperature);
            Assert.True(loaded.Mcmc.Enabled);
            Assert.Equal(200, loaded.Mcmc.BurnIn);
            Assert.Equal(5000, loaded.Mcmc.Samples);

            // Missing elements keep their constructor defaults: only IncludeUncertainty is given
            // here, so Temperature, BurnIn and Samples come back as 1, 500 and 1000.
            McmcData mcmc = Load<AnalysisData>("<Analysis><Mcmc><IncludeUncertainty>true</IncludeUncertainty></Mcmc></Analysis>").Mcmc;
            Assert.Equal(new[] { 1, 500, 1000 }, new[] { mcmc.Temperature, mcmc.BurnIn, mcmc.Samples });
        }

        [Fact]
        public void ValidationKeepsEveryGroup()
        {
            ValidationData validation = new ValidationData();
            validation.Input.Data = "patients.csv";
            validation.Input.PoaIndicators = "6";
            validation.Input.RegressionCoefficients = "Regression.csv";
            validation.Input.IndividualPredictions = "IndividualPredictions.csv";
            validation.Output.Folder = "out";
            validation.Mcmc.Samples = 2000;

            string xml = Save(validation);
            // The validation output group writes a CStatistics element, whose default file name
            // CStatistics.csv survives the load.
            Assert.Contains("<Validation ", xml);
            Assert.Contains("<IndividualPredictions>", xml);
            Assert.Contains("<CStatistics>", xml);

            ValidationData loaded = Load<ValidationData>(xml);
            Assert.Equal("patients.csv", loaded.Input.Data);
            Assert.Equal("6", loaded.Input.PoaIndicators);
            Assert.Equal("Regression.csv", loaded.Input.RegressionCoefficients);
            Assert.Equal("IndividualPredictions.csv", loaded.Input.IndividualPredictions);
            Assert.Equal("out", loaded.Output.Folder);
            Assert.Equal("CStatistics.csv", loaded.Output.CStatistics);
            Assert.Equal(2000, loaded.Mcmc.Samples);
        }
    }
}
