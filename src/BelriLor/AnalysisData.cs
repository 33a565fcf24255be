using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace BelriLor
{
	[XmlRoot("Analysis")]
	public class AnalysisData
	{
		#region Inputs

		private InputData input = new InputData();
		public InputData Input { get { return input; } set { input = value; } }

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
			/// Zero or below reads back as "", and "" or null stores 0. For example, "0" is saved
			/// as an empty element and loads again as 0. Non-numeric text throws from
			/// Convert.ToInt32 and the old value is kept.
			/// </summary>
			[XmlElement("NumberOfPoaIndicators")]
			public string PoaIndicators
			{
				get { if (poaIndicators > 0) { return poaIndicators.ToString(); } else { return ""; } }
				set { int temp = string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value); if (poaIndicators != temp) { poaIndicators = temp; NotifyPropertyChanged("PoaIndicators"); } }
			}
			private int poaIndicators = 0;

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
			private string regressionCoefficients = "Regression.csv";
			/// <summary>
			/// This setter raises no PropertyChanged, so bound controls are not refreshed when it
			/// is assigned.
			/// </summary>
			public string RegressionCoefficients { get { return regressionCoefficients; } set { regressionCoefficients = value; } }	// Not NotifyPropertyChanged because it should never change.

			private string mcmcSubFolder = "Mcmc";
			public string McmcSubFolder { get { return mcmcSubFolder; } set { mcmcSubFolder = value; } }	// Not NotifyPropertyChanged because it should never change.

			// Hack: we need "get" in XML so that we can save the current state of the output folder path,
			// and "set" in here so that we can load it should we so choose.  But we don't want external code
			// to be able to change it, so we make these fields read-only, but not write-only.
			private string logFile = "Analysis.log";
			public string LogFile { get { return logFile; } set { logFile = value; } }
		}

		#endregion

		private RegressionData regression = new RegressionData();
		public RegressionData Regression { get { return regression; } set { regression = value; } }

		private McmcData mcmc = new McmcData(1, 500, 1000);
		public McmcData Mcmc { get { return mcmc; } set { mcmc = value; } }

		/// <summary>
		/// Holds the regression settings. UseGEE defaults to true, and SvdTolerance defaults to
		/// 1e-6.
		/// </summary>
		public class RegressionData
		{
			private bool useGEE = true;
			[XmlElement("UseGeneralizedEstimatingEquations")]
			public bool UseGEE { get { return useGEE; } set { useGEE = value; } }

			#region Linear dependence data group

			private LinearDependenceData linearDependence = new LinearDependenceData();
			public LinearDependenceData LinearDependence { get { return linearDependence; } set { linearDependence = value; } }

			public class LinearDependenceData
			{
				private double svdTolerance = 1e-6;
				[XmlElement("Tolerance")]
				public double SvdTolerance { get { return svdTolerance; } set { svdTolerance = value; } }

				public LinearDependenceData Clone()
				{
					LinearDependenceData clone = new LinearDependenceData();

					clone.svdTolerance = this.svdTolerance;

					return clone;
				}
			}

			#endregion

			/// <summary>
			/// Two separate parameter sets. Parameters (tolerance 1e-6) and ParametersMcmc
			/// (tolerance 1e-4) share 25 iterations and a prior precision of 1e-3, so changing one
			/// set leaves the other untouched.
			/// </summary>
			private ParametersData parameters = new ParametersData(1.0E-06, 25, 1.0E-3);
			public ParametersData Parameters { get { return parameters; } set { parameters = value; } }

			private ParametersData parametersMcmc = new ParametersData(1.0E-04, 25, 0.001);
			public ParametersData ParametersMcmc { get { return parametersMcmc; } set { parametersMcmc = value; } }

			/// <summary>
			/// Deep copy. Each nested group is cloned rather than shared, so editing the copy never
			/// changes this instance.
			/// </summary>
			public RegressionData Clone()
			{
				RegressionData clone = new RegressionData();

				clone.useGEE = this.useGEE;

				clone.linearDependence = this.linearDependence.Clone();

				clone.parameters = this.parameters.Clone();
				clone.parametersMcmc = this.parametersMcmc.Clone();

				return clone;
			}

			#region Parameters data group

			public class ParametersData
			{
				private double tolerance;
				private int maxIterations;
				private double priorPrecision;

				/// <summary>
				/// This constructor fills every field with -1 as a placeholder. Clone relies on it
				/// and then overwrites all three fields. The XmlSerializer also calls it when
				/// loading, so any element missing from the file stays at -1.
				/// </summary>
				public ParametersData()
				{
					tolerance = -1.0;
					maxIterations = -1;
					priorPrecision = -1.0;
				}

				public ParametersData(double tolerance, int maxIterations, double priorPrecision)
				{
					this.tolerance = tolerance;
					this.maxIterations = maxIterations;
					this.priorPrecision = priorPrecision;
				}

				public double Tolerance { get { return tolerance; } set { tolerance = value; } }
				public int MaxIterations { get { return maxIterations; } set { maxIterations = value; } }
				public double PriorPrecision { get { return priorPrecision; } set { priorPrecision = value; } }

				/// <summary>
				/// Every field must be copied here. A field added later but left out would keep the
				/// -1 placeholder in the clone.
				/// </summary>
				public ParametersData Clone()
				{
					ParametersData clone = new ParametersData();

					clone.tolerance = this.tolerance;
					clone.maxIterations = this.maxIterations;
					clone.priorPrecision = this.priorPrecision;
				
					return clone;
				}
			}

			#endregion
		}
	}
}
