using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Apps.LicensedApp;

namespace Apps.GNSSKonverter
{
    /// <summary>
    /// The main window: opens a RAW point export after the licence check, reads it with the variant's
    /// ParseRaw and shows the points in a grid.
    /// </summary>
    public abstract class Main : Form
    {
        protected OpenFileDialog _uiUnosRaw = new OpenFileDialog();
        private readonly DataGridView _uiTocke = new DataGridView {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false
        };
        private readonly ToolStripProgressBar _uiNapredak = new ToolStripProgressBar();

        protected Main()
        {
            ClientSize = new System.Drawing.Size(800, 450);
            var datoteka = new ToolStripMenuItem("Datoteka");
            datoteka.DropDownItems.Add("Otvori RAW...", null, OtvoriRaw);
            var pomoc = new ToolStripMenuItem("Pomoć");
            pomoc.DropDownItems.Add("O programu...", null, ShowAboutDialog);
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.AddRange(new ToolStripItem[] { datoteka, pomoc });
            var status = new StatusStrip();
            status.Items.Add(_uiNapredak);
            Controls.AddRange(new Control[] { _uiTocke, status, MainMenuStrip });
        }

        protected bool EnableT7D { get; set; }

        protected abstract ApplicationUser User { get; }

        protected abstract string PublicLicenseKey { get; }

        protected virtual void ShowAboutDialog(object sender, EventArgs e)
        {
        }

        public abstract List<Tocka> ParseRaw(StreamReader inFile, out double outOdbitak);

        private void OtvoriRaw(object sender, EventArgs e)
        {
            if (User.CheckLicense(PublicLicenseKey) && _uiUnosRaw.ShowDialog(this) == DialogResult.OK)
                UcitajRaw(_uiUnosRaw.FileName);
        }

        /// <summary>
        /// Reads a RAW file with ParseRaw, deducts the returned height offset from each point and shows
        /// the points.
        /// </summary>
        public void UcitajRaw(string datoteka)
        {
            double odbitak;
            List<Tocka> tocke;
            using (var ulaz = new StreamReader(datoteka))
                tocke = ParseRaw(ulaz, out odbitak);
            foreach (var tocka in tocke)
                tocka.Elv -= odbitak;
            _uiTocke.DataSource = tocke;
        }

        protected Job RegisterJob(int min, int max)
        {
            _uiNapredak.Minimum = min;
            _uiNapredak.Maximum = max;
            return new Job(_uiNapredak);
        }

        /// <summary>
        /// A running job whose progress the status strip's bar shows; disposing it resets the bar.
        /// </summary>
        protected class Job : IDisposable
        {
            private readonly ToolStripProgressBar _Bar;

            public Job(ToolStripProgressBar bar)
            {
                _Bar = bar;
            }

            public int ProgressCurrent {
                get { return _Bar.Value; }
                set { _Bar.Value = value; }
            }

            public void Dispose()
            {
                _Bar.Value = _Bar.Minimum;
            }
        }
    }
}
