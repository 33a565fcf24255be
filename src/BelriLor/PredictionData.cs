/*
 * Groups the settings of one prediction run into an XML document rooted at Prediction: an input
 * section, an output section and MCMC sampling settings. Every section is created at construction,
 * so a fresh object serializes with defaults. The input and output sections raise PropertyChanged
 * when a change-tracked value is set to something different, so a bound view can refresh.
 * PoaIndicators is exposed as a string so that an unset count serializes as an empty element.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BelriLor
{
    [XmlRoot("Prediction")]
    public class PredictionData
    {
        private InputData input = new InputData();
        private OutputData output = new OutputData();
        /// <summary>
        /// Arguments follow the constructor's order: thinning 1, burn-in 500, steps 1000.
        /// </summary>
        private PredictionMcmcData mcmc = new PredictionMcmcData(1, 500, 1000);

        public PredictionData() { }

        public InputData Input
        {
            get { return input; }
            set { input = value; }
        }

        public OutputData Output
        {
            get { return output; }
            set { output = value; }
        }

        public PredictionMcmcData Mcmc
        {
            get { return mcmc; }
            set { mcmc = value; }
        }

        public class InputData : INotifyPropertyChanged
        {
            private string data = "";
            private int poaIndicators;
            private string regressionCoefficients = "";

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises the event only when a handler is attached; setters call it after storing the
            /// new value, so handlers read the updated property.
            /// </summary>
            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }

            public string Data
            {
                get { return data; }
                set
                {
                    // Comparing first means that assigning the current value raises no event.
                    if (data != value)
                    {
                        data = value;
                        NotifyPropertyChanged("Data");
                    }
                }
            }

            [XmlElement("NumberOfPoaIndicators")]
            public string PoaIndicators
            {
                get 
                {
                    // Zero or negative counts read back as an empty string: a stored 0 serializes
                    // as an empty NumberOfPoaIndicators element, while 5 reads back as "5".
                    if (poaIndicators > 0)
                    {
                        return poaIndicators.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                set
                {
                    // Null or empty text maps to 0, the unset value; any other text goes through
                    // Convert.ToInt32, which throws on non-numeric input such as "abc". A value of
                    // "-3" stores -3 but reads back as empty.
                    int newValue = string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
                    if (poaIndicators != newValue)
                    {
                        poaIndicators = newValue;
                        NotifyPropertyChanged("PoaIndicators");
                    }
                }
            }

            public string RegressionCoefficients
            {
                get { return regressionCoefficients; }
                set
                {
                    if (regressionCoefficients != value)
                    {
                        regressionCoefficients = value;
                        NotifyPropertyChanged("RegressionCoefficients");
                    }
                }
            }

            public InputData() { }
        }

        public class OutputData : INotifyPropertyChanged
        {
            private string folder = "";
            private string individualPredictions = "IndividualPredictions.csv";
            private string hospitalPredictions = "HospitalPredictions.csv";
            private string logFile = "Prediction.log";

            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            
            public string Folder
            {
                get { return folder; }
                set
                {
                    if (folder != value)
                    {
                        folder = value;
                        NotifyPropertyChanged("Folder");
                    }
                }
            }

            /// <summary>
            /// Unlike Folder, this property and the two file names below raise no change
            /// notification when set.
            /// </summary>
            public string IndividualPredictions
            {
                get { return individualPredictions; }
                set { individualPredictions = value; }
            }

            public string HospitalPredictions
            {
                get { return hospitalPredictions; }
                set { hospitalPredictions = value; }
            }

            public string LogFile
            {
                get { return logFile; }
                set { logFile = value; }
            }
            
            public OutputData() { }
        }
    }
}
