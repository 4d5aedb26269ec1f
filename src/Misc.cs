/*
 * Converts numbers to and from text with a decimal separator chosen by the caller, whatever the
 * current culture's separator is. When the two separators match, the plain culture formatting or
 * parsing is used. When they differ, every occurrence of the other separator is removed first, and
 * only then is one separator swapped for the other.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Apps.GNSSKonverter
{
    [ComVisible(true)]
    public static class Misc
    {
        #region Float / Sa ponuđenim decimalnim separatorom

        public static string ToStringSaDecSep(float inBroj, string inDecSep)
        {
            string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (decSep == inDecSep)
                return inBroj.ToString();
            // Example: with a "," culture and "." requested, 12.5f first gives "12,5"; any "." is
            // removed, then "," is replaced, which gives "12.5".
            return inBroj.ToString().Replace(inDecSep, "").Replace(decSep, inDecSep);
        }

        public static string ToStringSaDecSep(float inBroj, string inFormat, string inDecSep)
        {
            string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (decSep == inDecSep)
                return inBroj.ToString(inFormat);
            return inBroj.ToString(inFormat).Replace(inDecSep, "").Replace(decSep, inDecSep);
        }

        public static float ParseSingleSaDecSep(string inBroj, string inDecSep)
        {
            string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (decSep == inDecSep)
                return float.Parse(inBroj);
            // Example: with a "," culture, "1,234.5" loses its commas to become "1234.5", then "."
            // becomes ",", so it parses as 1234.5. Parsing still uses the current culture and
            // throws on text it can't read.
            return float.Parse(inBroj.Replace(decSep, "").Replace(inDecSep, decSep));
        }

        public static float ParseSingleSaTockom(string inBroj)
        {
            // Shortcut for text that uses a point as its decimal separator.
            return ParseSingleSaDecSep(inBroj, ".");
        }

        public static float ParseSingleSaZarezom(string inBroj)
        {
            // Shortcut for text that uses a comma as its decimal separator.
            return ParseSingleSaDecSep(inBroj, ",");
        }

        #endregion /Float / Sa ponuđenim decimalnim separatorom

        #region Double / Sa ponuđenim decimalnim separatorom

        public static string ToStringSaDecSep(double inBroj, string inDecSep)
        {
            string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (decSep == inDecSep)
                return inBroj.ToString();
            // Works like the float version; the separators are swapped on the text that the
            // current culture produced.
            return inBroj.ToString().Replace(inDecSep, "").Replace(decSep, inDecSep);
        }

        public static string ToStringSaDecSep(double inBroj, string inFormat, string inDecSep)
        {
            string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (decSep == inDecSep)
                return inBroj.ToString(inFormat);
            return inBroj.ToString(inFormat).Replace(inDecSep, "").Replace(decSep, inDecSep);
        }

        public static double ParseDoubleSaDecSep(string inBroj, string inDecSep)
        {
            string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (decSep == inDecSep)
                return double.Parse(inBroj);
            // The Leica parser uses this with "." for elevations, antenna heights and HRMS, so it
            // reads those numbers the same way whatever the culture's separator is.
            return double.Parse(inBroj.Replace(decSep, "").Replace(inDecSep, decSep));
        }
        #endregion /Double / Sa ponuđenim decimalnim separatorom
    }
}
