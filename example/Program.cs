/*
 * Builds an analysis, a prediction and a validation settings object from the command line, writes
 * each to its own XML file in the given folder, and then writes a batch file that lists those
 * three paths in order. The three files and the batch are then read back through the same
 * serializer, and the loaded values are printed. This shows that each file round-trips. Save
 * returns the path it wrote to, so the batch list is filled with exactly the files that were
 * created.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using BelriLor;

namespace Example
{
    /// <summary>
    /// The caller's part: fills the settings as a form would, saves each as XML, and loads it back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exit code 2 means wrong usage, 1 means the count was rejected, and 0 means success.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- FOLDER DATA COUNT");
                return 2;
            }

            string folder = args[0];
            AnalysisData analysis = new AnalysisData();
            PredictionData prediction = new PredictionData();
            ValidationData validation = new ValidationData();
            try
            {
                // The PoaIndicators setter throws FormatException for text that is not a number,
                // for example "twelve", so nothing is written when the count is rejected.
                analysis.Input.Data = args[1];
                analysis.Input.PoaIndicators = args[2];
                prediction.Input.Data = args[1];
                prediction.Input.PoaIndicators = args[2];
                validation.Input.Data = args[1];
                validation.Input.PoaIndicators = args[2];
            }
            catch (FormatException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }

            // CreateDirectory does nothing if the folder already exists, so running again
            // overwrites the four files.
            Directory.CreateDirectory(folder);
            Batch batch = new Batch();
            // The order of these Add calls fixes indexes 0 to 2, which the loads below rely on to
            // pick the matching settings type.
            batch.Simulations.Add(Save(Path.Combine(folder, "Analysis.xml"), analysis));
            batch.Simulations.Add(Save(Path.Combine(folder, "Prediction.xml"), prediction));
            batch.Simulations.Add(Save(Path.Combine(folder, "Validation.xml"), validation));
            // The batch is saved only after all three paths have been added, so its file lists all
            // of them.
            string batchFile = Save(Path.Combine(folder, "Batch.xml"), batch);

            // Simulations holds objects, as its ToArray result shows, so each entry is cast back
            // to the path string.
            AnalysisData loadedAnalysis = Load<AnalysisData>((string)batch.Simulations[0]);
            Console.WriteLine("{0}: data {1}, count {2}", batch.Simulations[0], loadedAnalysis.Input.Data, loadedAnalysis.Input.PoaIndicators);
            PredictionData loadedPrediction = Load<PredictionData>((string)batch.Simulations[1]);
            Console.WriteLine("{0}: data {1}, count {2}", batch.Simulations[1], loadedPrediction.Input.Data, loadedPrediction.Input.PoaIndicators);
            ValidationData loadedValidation = Load<ValidationData>((string)batch.Simulations[2]);
            Console.WriteLine("{0}: data {1}, count {2}", batch.Simulations[2], loadedValidation.Input.Data, loadedValidation.Input.PoaIndicators);
            Console.WriteLine("{0}: {1}", batchFile, string.Join(", ", Load<Batch>(batchFile).Simulations.ToArray()));
            return 0;
        }

        /// <summary>
        /// Disposing the writer flushes and closes the file before the path is returned.
        /// </summary>
        private static string Save<T>(string file, T settings)
        {
            using (StreamWriter writer = new StreamWriter(file))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, settings);
            }
            return file;
        }

        private static T Load<T>(string file)
        {
            // The using block closes the reader once Deserialize has returned, even though the
            // return sits inside it.
            using (StreamReader reader = new StreamReader(file))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
