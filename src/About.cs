/*
 * Builds a small fixed-size About dialog in code. A centred label shows the product name, version
 * and company read from the Application properties and fills the window. An OK button is docked
 * below it and closes the dialog.
 */
using System.Windows.Forms;

namespace Apps.GNSSKonverter
{
    /// <summary>
    /// The About dialog: the product name, version and company from the build file.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Text = "O programu";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(280, 110);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new Label {
                Text = Application.ProductName + "\nVerzija " + Application.ProductVersion + "\n" + Application.CompanyName,
                Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter
            });
            // Added last so that WinForms docks the button to the bottom first and the Fill label
            // takes the space that is left.
            Controls.Add(ok);
            // Enter presses OK, and its DialogResult closes the modal dialog.
            AcceptButton = ok;
        }
    }
}
