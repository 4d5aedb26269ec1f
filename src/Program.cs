/*
 * Runs the WinForms message loop on an STA thread, with a Leica window as the main form.
 */
using System;
using System.Windows.Forms;

namespace Apps.GNSSKonverter
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Leica());
        }
    }
}
