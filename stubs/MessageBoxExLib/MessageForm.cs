// Replacement for the MessageBoxExLib library, which is not served here: only the members that
// GNSSKonverter calls, handed on to WinForms' MessageBox.
using System.Windows.Forms;

namespace Utils.MessageBoxExLib
{
    public enum MessageBoxExIcon
    {
        Exclamation = MessageBoxIcon.Exclamation
    }

    public static class MessageForm
    {
        public static DialogResult Show(string caption, MessageBoxExIcon icon, string text, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons, (MessageBoxIcon)icon);
        }
    }
}
