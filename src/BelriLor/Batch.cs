/*
 * Holds simulation entries for XML serialization: the list starts empty, and XmlSerializer writes
 * it as a Simulations element with one string Simulation child per item.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace BelriLor
{
    public class Batch
    {
        private ArrayList simulations;

        public Batch()
        {
            simulations = new ArrayList();
        }

        [XmlArrayItem(ElementName="Simulation", Type=typeof(string))]
        [XmlArray("Simulations")]
        public ArrayList Simulations
        {
            get { return simulations; }
            set { simulations = value; }
        }
    }
}
