/*
 * Holds the company, product and version that identify an application for the licence check; the
 * constructor sets them once.
 */
namespace Apps.LicensedApp
{
    public class AppInfo : IAppInfo
    {
        public AppInfo(string company, string product, string version)
        {
            Company = company;
            Product = product;
            Version = version;
        }

        public string Company { get; private set; }
        public string Product { get; private set; }
        public string Version { get; private set; }
    }
}
