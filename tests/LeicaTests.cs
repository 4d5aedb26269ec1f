/*
 * Drives a Leica window end to end. Each test runs its action while a timer closes every modal
 * dialog the action opens, then checks those dialogs' titles and the points bound to the grid.
 * Parsing tests pass a temporary file to UcitajRaw. Menu tests click the first item of the first
 * or second menu. The licence test needs no licence file beforehand and deletes the one it writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Apps.GNSSKonverter;
using Xunit;

public class LeicaTests
{
    const string Zaglavlje = "RAW export\n 1: 3:2020\nLeica GS15\nID,Lat,Lon,...\n";
    const string Red1 = "T1,45.4812345,15.5830000,152.430,1.800,--------,x,2,10: 0: 0,10: 5:30,0,0.012,0,0\n";
    const string Red2 = "T2,-45.3000000,16.0000000,100.000,2.000,Kamen,3,1,11:00:00,10:59:00,0,0.020,0,0\n";

    // Runs the action while a timer closes each modal dialog it opens; returns the closed dialogs.
    static List<Form> ZatvoriDijaloge(Action akcija)
    {
        var zatvoreni = new List<Form>();
        // The timer ticks through the message loop that the modal dialog keeps pumping, so it can
        // close a dialog that blocks akcija; it checks every 200 ms.
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (s, e) => {
                // ToList takes a copy first because closing a form changes Application.OpenForms
                // while the loop runs.
                foreach (var forma in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    zatvoreni.Add(forma);
                    forma.Close();
                }
            };
            timer.Start();
            akcija();
        }
        return zatvoreni;
    }

    static DataGridView Tablica(Leica leica)
    {
        return leica.Controls.OfType<DataGridView>().Single();
    }

    static List<Tocka> Ucitaj(string sadrzaj, out List<Form> dijalozi)
    {
        var datoteka = Path.GetTempFileName();
        File.WriteAllText(datoteka, sadrzaj);
        var leica = new Leica();
        dijalozi = ZatvoriDijaloge(() => leica.UcitajRaw(datoteka));
        File.Delete(datoteka);
        // Reads the points back from the grid's DataSource, which is the List that UcitajRaw
        // bound.
        return (List<Tocka>)Tablica(leica).DataSource;
    }

    static void Klikni(Leica leica, int izbornik)
    {
        ((ToolStripMenuItem)leica.MainMenuStrip.Items[izbornik]).DropDownItems[0].PerformClick();
    }

    [Fact]
    public void RawFileFillsTheGrid()
    {
        List<Form> dijalozi;
        var tocke = Ucitaj(Zaglavlje + Red1 + Red2, out dijalozi);
        Assert.Empty(dijalozi);
        Assert.Equal(2, tocke.Count);
        var t = tocke[0];
        Assert.Equal("T1", t.ID);
        // 45.4812345 reads as 45°48'12.345" in FromSexagesimal's DDD.MMSSSSS form.
        Assert.Equal(45 + 48 / 60.0 + 12.345 / 3600, t.Lat.DecimalDegrees, 9);
        Assert.Equal(15.975, t.Lon.DecimalDegrees, 9);
        // Equals the row's 152.430 less its 1.800.
        Assert.Equal(150.63, t.Elv, 9);
        Assert.Null(t.Naziv);
        Assert.Equal(-1, t.Vrsta);
        Assert.Equal(2, t.Stabilizacija);
        Assert.Equal(new DateTime(2020, 3, 1, 10, 0, 0), t.PocetakMjerenja);
        // From 10:00:00 to 10:05:30 is 330 seconds, and KrajMjerenja adds them back to the start.
        Assert.Equal(330, t.BrojEpoha);
        Assert.Equal(new DateTime(2020, 3, 1, 10, 5, 30), t.KrajMjerenja);
        Assert.Equal(0.012, t.HRMS);
        // The end time lies before the start: the start becomes the end and the span turns positive.
        t = tocke[1];
        // -45.3000000 means minus 45°30', which is -45.5 degrees.
        Assert.Equal(-45.5, t.Lat.DecimalDegrees, 9);
        Assert.Equal("Kamen", t.Naziv);
        Assert.Equal(new DateTime(2020, 3, 1, 10, 59, 0), t.PocetakMjerenja);
        Assert.Equal(60, t.BrojEpoha);
    }

    /// <summary>
    /// Each input has one fault: a short row with a row that cannot be read, month 13 in the
    /// header, or a different receiver line. Only the T1 row survives, and exactly one "Upozorenje"
    /// dialog appears.
    /// </summary>
    [Theory]
    [InlineData(Zaglavlje + "T8,45.0,15.0\n" + Red1 + "T9,45.48x,15.58,1,1,A,1,1,10:00:00,10:01:00,0,0,0,0\n")]
    [InlineData("RAW export\n 1:13:2020\nLeica GS15\n-\n" + Red1)]
    [InlineData("RAW export\n 1: 3:2020\nTrimble\n-\n" + Red1)]
    public void FaultyRawFileKeepsGoodRowsAndWarnsOnce(string sadrzaj)
    {
        List<Form> dijalozi;
        Assert.Equal("T1", Ucitaj(sadrzaj, out dijalozi).Single().ID);
        Assert.Equal(new[] { "Upozorenje" }, dijalozi.Select(f => f.Text));
    }

    [Fact]
    public void OpenCommandRefusesWithoutValidLicence()
    {
        var licenca = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "Northwind Geosoft", "GNSSKonverter.Leica.lic");
        // Stops rather than overwrite a real licence, because the finally block deletes this file.
        Assert.False(File.Exists(licenca));
        Directory.CreateDirectory(Path.GetDirectoryName(licenca));
        // The first pass has no file; the second writes a first line that names the application
        // and made-up signature bytes. Both passes must show the "Licenca" message and leave the
        // grid unbound.
        foreach (var lazna in new[] { false, true })
        {
            if (lazna)
                File.WriteAllText(licenca, "Northwind Geosoft;GNSSKonverter.Leica;Korisnik\n" + Convert.ToBase64String(new byte[128]));
            try
            {
                var leica = new Leica();
                Assert.Equal(new[] { "Licenca" }, ZatvoriDijaloge(() => Klikni(leica, 0)).Select(f => f.Text));
                Assert.Null(Tablica(leica).DataSource);
            }
            finally
            {
                File.Delete(licenca);
            }
        }
    }

    [Fact]
    public void AboutMenuItemShowsTheProduct()
    {
        // The second menu's first item must open the About form, which is found among the closed
        // dialogs.
        var dijalog = ZatvoriDijaloge(() => Klikni(new Leica(), 1)).OfType<About>().Single();
        Assert.Contains("GNSSKonverter.Leica", dijalog.Controls.OfType<Label>().Single().Text);
    }
}
