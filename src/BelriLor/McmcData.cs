/*
 * Holds the MCMC settings (temperature, burn-in, sample count and an enabled flag) and raises
 * PropertyChanged whenever a public setter actually changes a value. The serialization attributes
 * map these properties to XML elements, and the same setters are used when values are loaded.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace BelriLor
{
	public class McmcData: INotifyPropertyChanged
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

		/// <summary>
		/// The Temperature, BurnIn and Samples setters silently ignore zero or negative values, so
		/// setting Temperature to 0 leaves it at 1 and raises no event.
		/// </summary>
		private int temperature = 1;
		// Shorter / more terse XML element name, for backwards compatibility
		[XmlElement("ComparisonsTemperature")]
		public int Temperature { get { return temperature; } set { if (value > 0 && temperature != value) { temperature = value; NotifyPropertyChanged("Temperature"); } } }

		/// <summary>
		/// Backs both Enabled and Enabled2, but only Enabled is serialized and raises a change
		/// event.
		/// </summary>
		private bool enabled = false;
		[XmlElement("IncludeUncertainty")]
		public bool Enabled { get { return enabled; } set { if (enabled != value) { enabled = value; NotifyPropertyChanged("Enabled"); } } }

		// Enabled2: needed because a bool can only save the state to a single file (input or output), while we need two copies!
		[XmlIgnore]
		public bool Enabled2 { get { return enabled; } set { enabled = value; } }

		private int burnIn = 500;
		[XmlElement("BurnIn")]
		public int BurnIn { get { return burnIn; } set { if (value > 0 && burnIn != value) { burnIn = value; NotifyPropertyChanged("BurnIn"); } } }

		private int samples = 1000;
		[XmlElement("Samples")]
		public int Samples { get { return samples; } set { if (value > 0 && samples != value) { samples = value; NotifyPropertyChanged("Samples"); } } }

		public McmcData()
		{
		}

		/// <summary>
		/// Writes the fields directly, so it skips the positive-value check and raises no event.
		/// </summary>
		public McmcData(int temperature, int burnIn, int samples)
		{
			this.temperature = temperature;
			this.burnIn = burnIn;
			this.samples = samples;
		}
	}
}
