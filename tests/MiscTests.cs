/*
 * Checks that Misc formats and parses with an explicit decimal separator regardless of the current
 * culture. Under the Croatian and invariant cultures, 1234.5 must become "1234" plus the separator
 * plus "5" and parse back, for both double and float.
 */
using System.Globalization;
using Apps.GNSSKonverter;
using Xunit;

public class MiscTests
{
    [Fact]
    public void NumberRoundTripsWithEitherSeparatorInEitherCulture()
    {
        var kultura = CultureInfo.CurrentCulture;
        try
        {
            foreach (var ime in new[] { "hr-HR", "" })
            {
                CultureInfo.CurrentCulture = new CultureInfo(ime);
                foreach (var decSep in new[] { ".", "," })
                {
                    var tekst = Misc.ToStringSaDecSep(1234.5, decSep);
                    Assert.Equal("1234" + decSep + "5", tekst);
                    Assert.Equal(1234.5, Misc.ParseDoubleSaDecSep(tekst, decSep));
                    Assert.Equal(1234.5f, Misc.ParseSingleSaDecSep(Misc.ToStringSaDecSep(1234.5f, decSep), decSep));
                }
            }
        }
        finally
        {
            // Puts the thread's culture back so later tests run under their own.
            CultureInfo.CurrentCulture = kultura;
        }
    }
}
