using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace BelriLor
{
	/// <summary>
	/// Element names given through XmlElement are what saved files contain. Properties can be
	/// renamed, but changing an element name stops existing settings files from loading that value.
	/// </summary>
	[XmlRoot("Validation")]
	public class ValidationData
	{
		#region Inputs

		private InputData input = new InputData();
		public InputData Input { get { return input; } set { input = value; } }

		/// <summary>
		/// Every setter raises PropertyChanged only when the value actually differs. This keeps
		/// form bindings from echoing the same value back in a loop.
		/// </summary>
		public class InputData : INotifyPropertyChanged
		{
			#region INotifyPropertyChanged members

			public event PropertyChangedEventHandler PropertyChanged;

			private void NotifyPropertyChanged(string info)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(info));
				}
			}

			#endregion

			#region Serialized items

			private string data = "";
			public string Data { get { return data; } set { if (data != value) { data = value; NotifyPropertyChanged("Data"); } } }

			/// <summary>
			/// The count is kept as an int but exposed as a string so a form text box can bind to
			/// it. Zero or below comes back as "", so an unset count saves as an empty element.
			/// Setting "3" stores 3. Setting "" or null stores 0. Non-numeric text makes
			/// Convert.ToInt32 throw, and the old value is kept.
			/// </summary>
			[XmlElement("NumberOfPoaIndicators")]
			public string PoaIndicators { 
				get { if (poaIndicators > 0) { return poaIndicators.ToString(); } else { return ""; } }
				set { int temp = string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value); if (poaIndicators != temp) { poaIndicators = temp; NotifyPropertyChanged("PoaIndicators"); } } }
			private int poaIndicators = 0;

			private string regressionCoefficients = "";
			public string RegressionCoefficients { get { return regressionCoefficients; } set { if (regressionCoefficients != value) { regressionCoefficients = value; NotifyPropertyChanged("RegressionCoefficients"); } } }

			private string individualPredictions = "";
			public string IndividualPredictions { get { return individualPredictions; } set { if (individualPredictions != value) { individualPredictions = value; NotifyPropertyChanged("IndividualPredictions"); } } }

			#endregion
		}

		#endregion

		#region Outputs

		private OutputData output = new OutputData();
		public OutputData Output { get { return output; } set { output = value; } }

		public class OutputData : INotifyPropertyChanged
		{
			#region INotifyPropertyChanged members

			public event PropertyChangedEventHandler PropertyChanged;

			private void NotifyPropertyChanged(string info)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(info));
				}
			}

			#endregion

			private string folder = "";
			public string Folder { get { return folder; } set { if (folder != value) { folder = value; NotifyPropertyChanged("Folder"); } } }

			// Hack: we need "get" in XML so that we can save the current state of the output folder path,
			// and "set" in here so that we can load it should we so choose.  But we don't want external code
			// to be able to change it, so we make these fields read-only, but not write-only.
			private string cstatistics = "CStatistics.csv";
			public string CStatistics { get { return cstatistics; } set { cstatistics = value; } }	// Not NotifyPropertyChanged because it should never change.

			// Hack: we need "get" in XML so that we can save the current state of the output folder path,
			// and "set" in here so that we can load it should we so choose.  But we don't want external code
			// to be able to change it, so we make these fields read-only, but not write-only.
			private string logFile = "Validation.log";
			public string LogFile { get { return logFile; } set { logFile = value; } }
		}

		#endregion

		/// <summary>
		/// These arguments repeat the defaults in McmcData's field initializers: temperature 1,
		/// burn-in 500, samples 1000.
		/// </summary>
		private McmcData mcmc = new McmcData(1, 500, 1000);
		public McmcData Mcmc { get { return mcmc; } set { mcmc = value; } }
	}
}
