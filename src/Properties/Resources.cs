using System.Drawing;

namespace Apps.GNSSKonverter.Properties
{
    /// <summary>
    /// The program's embedded resources.
    /// </summary>
    internal static class Resources
    {
        public static Icon Icon {
            get { return new Icon(typeof(Resources), "Icon.ico"); }
        }
    }
}
