using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Apps.LicensedApp
{
    /// <summary>
    /// Checks the licence files of the user's applications. A licence file,
    /// ApplicationData/company/product.lic, holds the licensed text "company;product;..." on its first
    /// line and the Base64 RSA signature (PKCS#1, SHA1) of that line's UTF-8 bytes on its second.
    /// </summary>
    public class ApplicationUser
    {
        private readonly Form _Owner;
        private readonly IAppInfo[] _Apps;

        public ApplicationUser(Form owner, IAppInfo[] apps)
        {
            _Owner = owner;
            _Apps = apps;
        }

        /// <summary>
        /// True when one application's licence file names it and its signature verifies with
        /// publicKey (RSA in XML form); otherwise the owner is told where the file belongs.
        /// </summary>
        public bool CheckLicense(string publicKey)
        {
            var mjesta = new List<string>();
            foreach (var app in _Apps)
            {
                var mjesto = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    app.Company, app.Product + ".lic");
                mjesta.Add(mjesto);
                try
                {
                    var linije = File.ReadAllLines(mjesto);
                    using (var rsa = new RSACryptoServiceProvider())
                    {
                        rsa.FromXmlString(publicKey);
                        if (linije[0].StartsWith(app.Company + ";" + app.Product + ";")
                            && rsa.VerifyData(Encoding.UTF8.GetBytes(linije[0]), "SHA1", Convert.FromBase64String(linije[1])))
                            return true;
                    }
                }
                catch
                {
                    // A missing or unreadable file is no licence.
                }
            }
            MessageBox.Show(_Owner, "Nema valjane licence. Datoteka licence pripada u:\n" + string.Join("\n", mjesta),
                "Licenca", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
