// Replacement for the Angle of the DotSpatial.Positioning library, which is not served here:
// only the members that GNSSKonverter calls.
using System;
using System.Globalization;

namespace DotSpatial.Positioning
{
    public struct Angle
    {
        public double DecimalDegrees { get; private set; }

        /// <summary>
        /// Reads the DDD.MMSSSSS form: degrees, two digits of minutes, then the seconds with their
        /// decimals, so "45.4812345" is 45°48'12.345". Throws on text it can't read.
        /// </summary>
        public static Angle FromSexagesimal(string value)
        {
            var broj = value.Trim();
            var negativan = broj.StartsWith("-");
            var dijelovi = (negativan ? broj.Substring(1) : broj).Split('.');
            if (dijelovi.Length > 2)
                throw new FormatException(value);
            var ostatak = (dijelovi.Length > 1 ? dijelovi[1] : "").PadRight(4, '0');
            var stupnjevi = ProcitajCijeli(dijelovi[0])
                + ProcitajCijeli(ostatak.Substring(0, 2)) / 60
                + ProcitajCijeli(ostatak.Substring(2)) / Math.Pow(10, ostatak.Length - 4) / 3600;
            return new Angle { DecimalDegrees = negativan ? -stupnjevi : stupnjevi };
        }

        private static double ProcitajCijeli(string znamenke)
        {
            return double.Parse(znamenke, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return DecimalDegrees.ToString("0.00000000") + "°";
        }
    }
}
