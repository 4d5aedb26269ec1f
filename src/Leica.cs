/*
 * Reads Leica RAW survey exports and turns each point record into a Tocka, on a form built on Main
 * that is set up for these files. The constructor points the open-file dialog at .raw files, and
 * the User and PublicLicenseKey overrides supply licensing data to the base form. ParseRaw reads
 * line by line: the second line sets the date, the third line checks the header, and from the
 * fifth line on each line is one point. Bad lines are skipped and counted as a failure, which
 * leads to a single warning once the whole file has been read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using DotSpatial.Positioning;
using Apps.LicensedApp;
using Apps.GNSSKonverter.Properties;

namespace Apps.GNSSKonverter
{
    public class Leica : Main
    {
        /// <summary>
        /// Created on first read of User and then reused.
        /// </summary>
        private ApplicationUser _User;

        public Leica()
        {
            Icon = Resources.Icon;
            Name = ProductName;
            Text = ProductName;
            // Makes .raw the default extension and lists RAW files first in the filter, with text
            // and all files as the other choices.
            _uiUnosRaw.DefaultExt = "raw";
            _uiUnosRaw.Filter = "Leica RAW (*.raw)|*.raw|Tekst File (*.txt)|*.txt|Svi fajlovi (*.*)|*.*";
            EnableT7D = false;
        }

        protected override ApplicationUser User {
            get {
                if (_User == null)
                    _User = new ApplicationUser(this, new IAppInfo[] {
                        new AppInfo("Northwind Geosoft", "GNSSKonverter.Leica", "1.0.0.0")
                    });
                return _User;
            }
        }

        protected override string PublicLicenseKey {
            get {
                return @"<RSAKeyValue>
<Modulus>uG8ZP7x5+JmhevOcdtUDggGFd+fQYefMI22WZyfht+wJVe7gyKdh4b0gzK0ZREGtNr10COsBLplIlB9Z1VtYPM8flGtYoeXU+47eqg8Q6xqAWJdBVgoR8C41cCGCjU2bJIxJNyPgMgSktNshkonZjOWqxIMP6eBmAHwNIjv2E9k=</Modulus><Exponent>AQAB</Exponent>
</RSAKeyValue>";
            }
        }

        /// <summary>
        /// Runs the base handler first, then shows this form's own About dialog modally.
        /// </summary>
        protected override void ShowAboutDialog(object sender, EventArgs e)
        {
            base.ShowAboutDialog(sender, e);

            About dialog = new About();
            dialog.ShowDialog();
        }

        public override List<Tocka> ParseRaw(StreamReader inFile, out double outOdbitak)
        {
            outOdbitak = 0;
            var uspjeh = true;
            var izlaz = new List<Tocka>();
            // Progress runs from 0 to the stream length and follows the base stream position,
            // which moves in buffer-sized steps because StreamReader reads ahead.
            using (var posao = RegisterJob(0, (int)inFile.BaseStream.Length))
            {
                DateTime datum = DateTime.Today;
                int linija = 0;
                string line;
                while ((line = inFile.ReadLine()) != null)
                {
                    ++linija;
                    posao.ProgressCurrent = (int)inFile.BaseStream.Position;
                    // obrezuj razmake na pocetku i kraju
                    line = line.Trim();
                    // The first line is ignored.
                    if (linija == 1)
                        continue;
                    if (linija == 2)
                    {
                        // Turns blanks into zeros and pads the date to dd:MM:yyyy, so "5: 3:2024"
                        // becomes "05:03:2024". A bad date is reported as a failure and today's
                        // date is used instead.
                        line = line.Replace(' ', '0');
                        line = line.PadLeft(10, '0');
                        if (!DateTime.TryParseExact(line, "dd:MM:yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out datum))
                        {
                            uspjeh = false;
                            datum = DateTime.Today;
                        }
                        datum= datum.Date;
                    }
                    else if (linija == 3)
                    {
                        // A third line that doesn't start with "Leica" only raises the warning;
                        // parsing still goes on.
                        uspjeh &= line.StartsWith("Leica");
                    }
                    else if (linija > 4 && !string.IsNullOrEmpty(line))
                    {
                        var dijelovi = line.Split(',');
                        // A record needs exactly 14 comma-separated fields; fields 10, 12 and 13
                        // are not read.
                        if (dijelovi.Length != 14)
                        {
                            uspjeh = false;
                            continue;
                        }
                        try
                        {
                            Tocka tocka = new Tocka();
                            tocka.ID = dijelovi[0].Trim();
                            tocka.Lat = Angle.FromSexagesimal(dijelovi[1].Trim());
                            tocka.Lon = Angle.FromSexagesimal(dijelovi[2].Trim());
                            tocka.Elv = Misc.ParseDoubleSaDecSep(dijelovi[3], ".");
                            tocka.VisinaAntene = Misc.ParseDoubleSaDecSep(dijelovi[4], ".");
                            // The stored elevation has the antenna height taken off it.
                            tocka.Elv -= tocka.VisinaAntene;
                            tocka.Naziv = dijelovi[5].Trim();
                            // "--------" marks a point with no name.
                            if (tocka.Naziv == "--------")
                                tocka.Naziv = null;
                            int broj;
                            // Codes that are not whole numbers are stored as -1.
                            if (Int32.TryParse(dijelovi[6], out broj))
                                tocka.Vrsta = broj;
                            else tocka.Vrsta = -1;
                            if (Int32.TryParse(dijelovi[7], out broj))
                                tocka.Stabilizacija = broj;
                            else tocka.Stabilizacija = -1;
                            // Blanks in the time become zeros, so "9: 5:03" becomes "9:05:03";
                            // both times are placed on the date from the header.
                            var vrijeme = TimeSpan.Parse(dijelovi[8].Trim().Replace(' ', '0'));
                            tocka.PocetakMjerenja = datum.Add(vrijeme);
                            vrijeme = TimeSpan.Parse(dijelovi[9].Trim().Replace(' ', '0'));
                            // The epoch count is the number of seconds from the start time to the
                            // end time, so 09:05:03 to 09:10:03 gives 300.
                            tocka.BrojEpoha = (int)datum.Add(vrijeme).Subtract(tocka.PocetakMjerenja).TotalSeconds;
                            if (tocka.BrojEpoha < 0)
                            {
                                tocka.PocetakMjerenja = tocka.KrajMjerenja;
                                // If the end time is earlier than the start time, the count is
                                // made positive.
                                tocka.BrojEpoha = -tocka.BrojEpoha;
                            }
                            tocka.HRMS = Misc.ParseDoubleSaDecSep(dijelovi[11], ".");

                            izlaz.Add(tocka);

                        }
                        catch
                        {
                            // A line that throws while parsing is left out of the result and marks
                            // the file as faulty.
                            uspjeh = false;
                        }
                    }
                }
            }
            if(!uspjeh)
                Utils.MessageBoxExLib.MessageForm.Show("Upozorenje", Utils.MessageBoxExLib.MessageBoxExIcon.Exclamation,
                    "Provjeri ispravnost ulazne RAW datoteke! Program će nastaviti sa radom.", MessageBoxButtons.OK);
            return izlaz;
        }
    }
}
