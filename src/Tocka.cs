using System;
using DotSpatial.Positioning;

namespace Apps.GNSSKonverter
{
    /// <summary>
    /// A point measured by the GNSS receiver.
    /// </summary>
    public class Tocka
    {
        public string ID { get; set; }
        public string Naziv { get; set; }
        public Angle Lat { get; set; }
        public Angle Lon { get; set; }
        public double Elv { get; set; }
        public double VisinaAntene { get; set; }
        public double HRMS { get; set; }
        public int Vrsta { get; set; }
        public int Stabilizacija { get; set; }
        public int BrojEpoha { get; set; }
        public DateTime PocetakMjerenja { get; set; }

        /// <summary>
        /// End of the measurement: its start plus BrojEpoha seconds.
        /// </summary>
        public DateTime KrajMjerenja {
            get { return PocetakMjerenja.AddSeconds(BrojEpoha); }
        }
    }
}
